using UnityEngine;

public class MainMenuAnim : MonoBehaviour {
	public GameObject[] MainMenuItems;
	// Use this for initialization
	void OnEnable () {
	
	}

	/// <summary>
	/// Called by SplashController when the menu panel opens; toggles the EasyTween of every item.
	/// </summary>
	public void MainMenuOpenAnim()
	{
		ToggleItems();
	}

	public void MainMenuCloseAnim()
	{
		ToggleItems();
	}

	void ToggleItems()
	{
		for(int i = 0; i < MainMenuItems.Length; i++)
		{
			MainMenuItems[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
	}
}
