/*
 * Reacts to colliders whose tag equals Tag. At most one of win, lose, fade swap or direct object
 * swap runs, in that order of priority. The destroy, parenting, movement-lock and weapon-mode
 * options are then applied independently of each other.
 */
using UnityEngine;

public class TriggerSystem : MonoBehaviour {

	public GameObject[] ObjectsToActivate;
	public GameObject[] ObjectsToDeactivate;

	public string Tag;

	public bool ToDestroy;
	public bool WinTrigger;
	public bool LooseTrigger;

	public bool MakeChild;
	public bool RemoveChild;
	
	public bool StopPlayerMovement;
	
	public bool Use_Fade;
	
	public bool Activate_Gun;
	public bool Activate_Punch;

	void Start ()
	{

	}

	void Update ()
	{

	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == Tag)
		{
			if(WinTrigger)
			{
				GameManager.Level_Complete = true;
			}
			else if (LooseTrigger)
			{
				GameManager.LevelFailed_Cause = "You are being too suspicious.";
				GameManager.Level_Failed = true;
			}
			else if(Use_Fade)
			{
				GameManager.Fade_Script.Fade_Func(ObjectsToActivate, ObjectsToDeactivate);
			}
			else
			{
				for(int i = 0 ; i < ObjectsToActivate.Length ; i++)
				{
					ObjectsToActivate[i].SetActive(true);
				}
	
				for(int j = 0 ; j < ObjectsToDeactivate.Length ; j++)
				{
					ObjectsToDeactivate[j].SetActive(false);
				} 
			}
			
			if(ToDestroy == true)
			{
				// Destroy is deferred to the end of the frame, so the steps below still run for
				// this entry.
				Destroy(this.gameObject);
			}
			
			if(MakeChild == true)
			{
				col.gameObject.transform.parent = this.gameObject.transform;
			}
			else if(RemoveChild == true)
			{
				col.gameObject.transform.parent = null;
			}
			
			// Runs on every matching entry, so a trigger with StopPlayerMovement off gives
			// movement back.
			GameManager.AllowMovement = !StopPlayerMovement;
			
			if(Activate_Gun)
			{
				// Both flags may be set; Punch_Only then runs after Gun_Only.
				GameManager._Player.GetComponent<Character_Weapons>().Gun_Only();
			}
			
			if(Activate_Punch)
			{
				GameManager._Player.GetComponent<Character_Weapons>().Punch_Only();
			}
		}
	}
}
