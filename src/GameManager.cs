using UnityEngine;

public class GameManager {
	// One object for the whole run, so what the menu and the level selection set is still there in the ride.
	public static GameManager Instance = new GameManager();

	public int gamelevel;
	public bool ismenuclickable, freemode, carriermode;
	public GameObject pizzacam, pizzaboy;
	public bool clickable, isleveltrue, timerStart, gamepause;
	public int counterAds, counterAdsselection;
}
