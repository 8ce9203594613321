using UnityEngine;

/// <summary>
/// Race is static, so it survives a new Game; the tests reset it.
/// </summary>
public class trailer : MonoBehaviour {
	
	// true while the car brakes
	public static bool Race;
}
