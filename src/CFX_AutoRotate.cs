/*
 * Turns the object each frame at rotation degrees per second in the given space.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	public Space space = Space.Self; 
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
