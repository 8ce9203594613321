/*
 * Turns its object one degree about the negative vertical axis every frame, so the spin speed
 * follows frame rate.
 */
using UnityEngine;

public class CarRotationScript : MonoBehaviour {
	
	void Start () 
	{
	  
	}
	
	void Update()
	{
		transform.Rotate(new Vector3(0f,-1f,0f));
	}
}
