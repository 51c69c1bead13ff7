/*
 * A component whose Update and Main methods have empty bodies.
 */
using UnityEngine;




public class QuitToMenu : MonoBehaviour
{
	public void Update()
	{
	}
	public void Main()
	{
	}
}
