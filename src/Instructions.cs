/*
 * Runs the same typed, Next-driven sequence as In_Game_Instructions, but Story is read from UC.GM
 * each time the object is enabled. At the end, WinTrigger only sets GameManager.Level_Complete and
 * leaves the panel and object sets as they are; otherwise the sets are swapped, Objective is shown
 * and the panel disables itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Instructions : MonoBehaviour {
	
	public UIController UC;

	string[] Story;
	public Text txt;
	public GameObject NextBtn;
	
	int CurrentIndex;

	public GameObject[] ObjectToActivate;
	public GameObject[] ObjectToDeActivate;

	public string Objective;
	public Text Current_Text;

	public bool WinTrigger;
	
	void OnEnable()
	{
		// UC and its GM must be assigned before the object is enabled, because Story is read here.
		Story = UC.GM.Story;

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
				GameManager.Level_Complete = true;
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
