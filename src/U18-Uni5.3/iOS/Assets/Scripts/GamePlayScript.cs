/*
 * On Start clears game over and starts the car; a crash passes game over to the car and silences
 * it.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {
	
	public static int life;
	public static bool isGameOver;
	
	public CarController car;
	
	void Start ()
	{
		isGameOver = false;
		car.isGameStarted(true);
	}
	
	public void SetGameOverWithCrash(int val)
	{
		car.SendMessage("SetGameOverWithCrash", true);
		car.stopAllSounds();
	}
}
