/*
 * Each physics step measures the player's distance to the tracked car and shows closeness on a
 * bar. When the bar leaves its middle band at either end, it starts a five-second countdown to
 * level failure; returning to the band stops the countdown and hides both warnings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Car_Distance_Calculator : MonoBehaviour {


	public GameObject AI_Car;
	public GameObject Player;
	public Image Distance_Bar;
	public float Minimun_Distance;

	public GameObject LoosingTarget;
	public GameObject TargetWillDetectYou;

	bool Routine_Called;

	void Start () {
	
	}


	void Update () {
	
	}

	void FixedUpdate () {

		if(AI_Car != null)
		{
			float Distance = Vector3.Distance(Player.transform.position, AI_Car.transform.position);
			// Fill is 1 at zero distance and drops to 0 at Minimun_Distance; for example, 18 of 20
			// gives 0.1, which starts LostTarget.
			Distance_Bar.fillAmount = 1 - Distance / Minimun_Distance;

			if(Distance_Bar.fillAmount < 0.125f && !Routine_Called)
			{
				StartCoroutine("LostTarget");
				Routine_Called = true;
			}
			else if(Distance_Bar.fillAmount > 0.875f && !Routine_Called)
			{
				StartCoroutine("NearTarget");
				Routine_Called = true;
			}



			// Only this reset lets a new countdown start.
			if(Routine_Called && (Distance_Bar.fillAmount >= 0.125f && Distance_Bar.fillAmount <= 0.875f))
			{
				StopCoroutine("LostTarget");
				StopCoroutine("NearTarget");
				LoosingTarget.SetActive(false);
				TargetWillDetectYou.SetActive(false);
				Routine_Called = false;
			}

		}
	}


	public IEnumerator LostTarget()
	{
		LoosingTarget.SetActive(true);
		yield return new WaitForSeconds(5f);
		GameManager.LevelFailed_Cause = "He got away.";
		GameManager.Level_Failed = true;
	}

	public IEnumerator NearTarget()
	{
		TargetWillDetectYou.SetActive(true);
		GameManager.LevelFailed_Cause = "He got suspicious.";
		yield return new WaitForSeconds(5f);
		GameManager.Level_Failed = true;
	}
}
