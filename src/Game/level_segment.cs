using System;
using UnityEngine;

/// <summary>
/// Named stretches of level, measured in platforms: for each, a curve of platform heights (in
/// platform sizes) and a curve that is 0 where a platform is left out.
/// </summary>
[Serializable]
public class level_segment : MonoBehaviour
{
	[Serializable]
	public class Segment
	{
		public string name;
		// How many platforms the segment spans.
		public int length;
		public AnimationCurve height;
		public AnimationCurve land;
	}

	public Segment[] segments;

	private Segment getSegment(string name)
	{
		for (int i = 0; i < segments.Length; i++)
		{
			if (segments[i].name == name)
			{
				return segments[i];
			}
		}
		return null;
	}

	public virtual float platform_height(string name, float x)
	{
		return getSegment(name).height.Evaluate(x);
	}

	public virtual float platform_land(string name, float x)
	{
		return getSegment(name).land.Evaluate(x);
	}
}
