using UnityEngine;

public class Utils {
	
	// a length laid out for a 1024 x 768 landscape screen, scaled to this screen
	public static float getX(float x)
	{
		// The float x comes first, so nothing is cut: 100 on a 2048-wide screen gives 200.
		return x * Screen.width / 1024f;
	}
	
	public static float getY(float y)
	{
		return y * Screen.height / 768f;
	}
}
