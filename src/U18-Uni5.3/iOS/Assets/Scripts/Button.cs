/*
 * Makes a sprite behave as a push button driven by mouse input. Pressing inside its on-screen
 * rectangle swaps in texture2. Any release restores texture1, and raises TouchDown_Click_Event
 * only if the pointer is still inside. All input is ignored while
 * MainMenuSceneScript.disableButtons is true. Start also forces landscape-left orientation.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public Sprite texture1, texture2;
	public event System.Action TouchDown_Click_Event;
	private SpriteRenderer render;
	
	
	private iTween.EaseType easeType;
	
	
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}
	
	void Update()
	{
		if(MainMenuSceneScript.disableButtons == false)
		{
			
			// The y value is flipped to a top-left origin so it matches the rectangle createRect
			// builds, which flips y the same way.
			Vector2 mousePosition = new Vector2(Input.mousePosition.x ,Screen.height - Input.mousePosition.y);   
			
			if( Input.GetMouseButtonDown(0) )
			{
				if( createRect().Contains( mousePosition ) )
				{
					render.sprite = texture2;
				}
			}
			else if( Input.GetMouseButtonUp(0) )
			{
				render.sprite = texture1;
				if( createRect().Contains( mousePosition ) )
				{
					if( TouchDown_Click_Event != null)
						TouchDown_Click_Event() ;
				}
			}
		}
	}
	
	Rect createRect()
	{
		// The rectangle is centred on the object's screen position and sized from the current
		// sprite through Utils.getX and Utils.getY.
		return new Rect(Camera.main.WorldToScreenPoint(gameObject.transform.position).x - Utils.getX(render.sprite.rect.width)/2, Screen.height-Camera.main.WorldToScreenPoint(gameObject.transform.position).y - Utils.getY(render.sprite.rect.height)/2, Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
	}
}
