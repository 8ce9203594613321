using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour {
	
	
	private GUITexture texture1;
	private GUITexture texture2;
	
	// Use this for initialization
	void Start () {
		
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
		
		// Inset is offset by half the screen each way, so the texture covers the whole screen
		// around its position.
		texture1.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
