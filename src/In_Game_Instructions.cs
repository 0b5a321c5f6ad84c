/*
 * Steps through Story one entry per Next press: each entry is typed into txt at 0.05 seconds per
 * character, and NextBtn stays hidden until typing ends. After every entry has been shown,
 * Btn_Next swaps the two object sets, writes Objective into Current_Text and disables this panel,
 * also setting GameManager.Level_Complete when WinTrigger is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class In_Game_Instructions : MonoBehaviour {

	public string[] Story;
	public Text txt;
	public GameObject NextBtn;

	int CurrentIndex;

	public GameObject[] ObjectToActivate;
	public GameObject[] ObjectToDeActivate;

	public string Objective;
	public Text Current_Text;

	public bool WinTrigger;



	/// <summary>
	/// Hides ObjectToActivate first so those objects stay off while the text plays, then starts the
	/// first entry.
	/// </summary>
	void OnEnable()
	{
		Current_Text.text = string.Empty;
		for(int i = 0;i<ObjectToActivate.Length;i++)
		{
			ObjectToActivate[i].SetActive(false);
		}
		Btn_Next();
	}

	IEnumerator PlayText()
	{
		string current_text = Story[CurrentIndex];

		for(int i = 0;i<current_text.Length;i++)
		{
			txt.text += current_text[i];
			yield return new WaitForSeconds(0.05f);
		}

		NextBtn.SetActive(true);

		// Advanced only after typing ends, so Btn_Next checks how many entries have already been
		// shown.
		CurrentIndex++;
	}

	public void Btn_Next()
	{
		if(CurrentIndex<Story.Length)
		{
			txt.text = string.Empty;
			StartCoroutine("PlayText");
			NextBtn.SetActive(false);
		}
		else
		{
			if(WinTrigger)
			{
				for(int i = 0;i<ObjectToActivate.Length;i++)
				{
					ObjectToActivate[i].SetActive(true);
				}
				
				for(int i = 0;i<ObjectToDeActivate.Length;i++)
				{
					ObjectToDeActivate[i].SetActive(false);
				}
				
				Current_Text.text = Objective;
				GameManager.Level_Complete = true;
				gameObject.SetActive(false);
			}
			else
			{
				for(int i = 0;i<ObjectToActivate.Length;i++)
				{
					ObjectToActivate[i].SetActive(true);
				}
				
				for(int i = 0;i<ObjectToDeActivate.Length;i++)
				{
					ObjectToDeActivate[i].SetActive(false);
				}
				
				Current_Text.text = Objective;
				gameObject.SetActive(false);
			}
		}
	}


}
