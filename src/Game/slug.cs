using System.Collections;
using UnityEngine;

/// <summary>
/// The endless level's platforms: like slug_tutorial, nSlug clones of the "units" platform are
/// moved ahead of the player as soon as he passes them. Heights and gaps follow level_segment
/// segments picked at random, one after another.
/// </summary>
[System.Serializable]
public class slug : MonoBehaviour
{
	public int nSlug = 3;

	public Transform player1;

	public int slugSize = 40;

	public level_segment segments;

	private GameObject[] slugArray;

	private int lastSlug;

	private string segmentName;

	private int segmentLength;

	// Platforms already placed from the current segment.
	private int segmentStep;

	public virtual void Awake()
	{
		GameObject[] units = GameObject.FindGameObjectsWithTag("units");
		slugArray = new GameObject[nSlug];
		for (int index = 0; index < nSlug; index++)
		{
			slugArray[index] = UnityEngine.Object.Instantiate(units[0], new Vector3(0f, 0f, index * slugSize), Quaternion.identity) as GameObject;
		}
		lastSlug = nSlug - 1;
	}

	public virtual void Start()
	{
		nextSegment();
	}

	private void nextSegment()
	{
		level_segment.Segment segment = segments.segments[Random.Range(0, segments.segments.Length)];
		segmentName = segment.name;
		segmentLength = segment.length;
		segmentStep = 0;
	}

	public virtual void Update()
	{
		for (int i = 0; i < nSlug; i++)
		{
			// Only platforms whose centre the player has passed are moved to the front.
			if (slugArray[i].transform.position.z + slugSize / 2 >= player1.position.z)
			{
				continue;
			}
			if (segmentStep >= segmentLength)
			{
				nextSegment();
			}
			Vector3 position = slugArray[i].transform.position;
			position.y = (int)segments.platform_height(segmentName, segmentStep) * slugSize;
			position.z = slugArray[lastSlug].transform.position.z + slugSize;
			slugArray[i].transform.position = position;
			slugArray[i].active = segments.platform_land(segmentName, segmentStep) != 0;
			segmentStep++;
			lastSlug = i;
		}
	}

	/// <summary>
	/// For a restart: the platforms go back under the start, whole, and a new segment is picked.
	/// </summary>
	public virtual IEnumerator reset()
	{
		for (int index = 0; index < nSlug; index++)
		{
			slugArray[index].transform.position = new Vector3(0f, 0f, index * slugSize);
			slugArray[index].active = true;
		}
		lastSlug = nSlug - 1;
		nextSegment();
		yield return null;
	}
}
