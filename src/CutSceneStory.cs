/*
 * Types each Story entry into txt one character every 0.05 seconds once the object is enabled,
 * waits one second between entries, and after the last entry activates ObjectsToActivate and
 * deactivates ObjectsToDeActivate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutSceneStory : MonoBehaviour {

	public string[] Story;
	public Text txt;
	/// <summary>
	/// Index of the entry being typed; nothing here resets it.
	/// </summary>
	int CurrentIndex;

	public GameObject[] ObjectsToActivate;
	public GameObject[] ObjectsToDeActivate;



	void OnEnable()
	{
		StartCoroutine("PlayText");
	}

	void Update ()
	{
	
	}

	IEnumerator PlayText()
	{
		string current_text = Story[CurrentIndex];

		for(int i = 0;i<current_text.Length;i++)
		{
			txt.text += current_text[i];
			yield return new WaitForSeconds(0.05f);
		}

		CurrentIndex++;

		if(CurrentIndex < Story.Length)
		{
			yield return new WaitForSeconds(1f);
			// txt is cleared only between entries, so the first entry is appended to whatever txt
			// already holds.
			txt.text = string.Empty;
			StartCoroutine("PlayText");
		}
		else
		{
			for(int i = 0;i<ObjectsToActivate.Length;i++)
			{
				ObjectsToActivate[i].SetActive(true);
			}

			for(int i = 0;i<ObjectsToDeActivate.Length;i++)
			{
				ObjectsToDeActivate[i].SetActive(false);
			}
		}
	}
}
