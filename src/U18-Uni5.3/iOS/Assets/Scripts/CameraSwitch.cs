/*
 * Each frame casts a ray from hcamera through the mouse. A press while that ray hits camSwitch
 * toggles which of the inside and outside cameras is active.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
	
	public GameObject camSwitch;		// button name
	public Camera outsidecamera;
	public Camera insidecamera;
	public Camera hcamera;
	RaycastHit hit;
	bool cameraflag;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		Ray ray = hcamera.ScreenPointToRay (Input.mousePosition);
		
		
		if (Physics.Raycast (ray, out hit)) {
			if (hit.collider.gameObject == camSwitch) {
				if (Input.GetMouseButtonDown (0)) {
					// cameraflag starts false, so the first press shows the outside camera and
					// hides the inside one.
					if (cameraflag == true) {
						insidecamera.gameObject.SetActive (true);
						outsidecamera.gameObject.SetActive (false);
						cameraflag = false;
					} else {
						insidecamera.gameObject.SetActive (false);
						outsidecamera.gameObject.SetActive (true);
						cameraflag = true;
					}
				}
			}
		}

	}
}
