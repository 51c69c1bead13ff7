/*
 * Forces this object's renderer on when the component starts.
 */
using UnityEngine;

public class RenderEnable : MonoBehaviour {
	
	public void Start () 
	{
		renderer.enabled = true;
	}
	public void Main()
	{
	}
}
