using UnityEngine;
using UnityEngine.UI;
public class LevelChecker : MonoBehaviour {
	public GameObject[] Levels;
	// Use this for initialization
	void OnEnable () 
	{
		// With no saved value, one level is unlocked; a saved count above Levels.Length runs past
		// the array.
		for (int i = 0; i < PlayerPrefs.GetInt ("LevelsUnlocked",1); i++)
		{
			Levels [i].GetComponent<Button> ().interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
