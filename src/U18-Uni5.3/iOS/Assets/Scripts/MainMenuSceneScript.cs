using UnityEngine;

/// <summary>
/// The flag is static, so it outlives each new scene; the tests reset it by hand.
/// </summary>
public class MainMenuSceneScript : MonoBehaviour {
	
	// while true, every Button ignores touches
	public static bool disableButtons;
}
