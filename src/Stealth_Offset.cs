/*
 * Shows the sneak text and stealth button while a crouching player is inside this trigger and
 * hides them whenever the player leaves; in Level_1 with isFirstLevel set, entering also stops
 * movement and focuses the stealth button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stealth_Offset : MonoBehaviour {

	public bool isFirstLevel;

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player" && GameManager.IsCrouch == true)
		{
			if(SceneManager.GetActiveScene().name == "Level_1" && isFirstLevel == true)
			{
				GameManager.AllowMovement = false;
				GameManager.ChangeFoucs(GameManager.UC.Btn_Stealth);
			}
			
			GameManager.Txt_Sneak(true);
			GameManager.StealthButton(true);

		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			GameManager.Txt_Sneak(false);
			GameManager.StealthButton(false);

		}
	}
}
