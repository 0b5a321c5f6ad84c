using UnityEngine;

public class MainMenuAnim : MonoBehaviour {
	public GameObject[] MainMenuItems;
	// Use this for initialization
	void OnEnable () {
	
	}

	/// <summary>
	/// Called by SplashController when the menu panel opens; nothing happens here yet.
	/// </summary>
	public void MainMenuOpenAnim()
	{
	
	}

	public void MainMenuCloseAnim()
	{

	}
}
