/*
 * Handles this enemy's death when EnemyDead is called from outside: it raises the shared
 * GameManager kill count, toggles objects by per-entry rules, can schedule destruction, hide the
 * map marker or fail the level. Five seconds later WaitToDisable removes the collider, rigidbody,
 * animator, agent, listed objects and every script on the object.
 */
using UnityEngine;
using System.Collections;

public class OnEnemyDead : MonoBehaviour {

	/// <summary>
	/// AllEnemyKilled waits for the global count to equal GameManager.EnemiesToKill,
	/// NoOfEnemyKilled waits for it to equal NoOfEnemies, and ThisEnemyKilled acts on this death.
	/// </summary>
	public enum EnabelAfter
	{
		AllEnemyKilled = 0,
		ThisEnemyKilled = 1,
		NoOfEnemyKilled = 2
	}

	public enum DisableAfter
	{
		AllEnemyKilled = 0,
		ThisEnemyKilled = 1,
		NoOfEnemyKilled = 2
	}

	/// <summary>
	/// Compared with the global kill count; for example 3 acts only on the death that brings the
	/// count to exactly 3.
	/// </summary>
	public int NoOfEnemies;


	public GameObject[] ObjectsToActivate;
	public GameObject[] ObjectsToDeActivate;
	/// <summary>
	/// Entry i sets the rule for ObjectsToActivate[i], so this array needs at least as many
	/// entries.
	/// </summary>
	public EnabelAfter[] enableAfter;
	public DisableAfter[] disableAfter;

	public int DestroyTime;
	public bool ToDestroy;
	public bool RemoveMarker;
	public bool LooseCondition;
	public GameObject[] ObjectsToDestroy;

	// Use this for initialization
	void Start ()
	{		
	}

	// Update is called once per frame
	void Update ()
	{	
	}

	public void EnemyDead()
	{
		GameManager.EnemiesKilled = GameManager.EnemiesKilled+1;
		// ----------- Enable ------------/
		for(int i = 0;i<ObjectsToActivate.Length;i++)
		{
			if(enableAfter[i] == EnabelAfter.AllEnemyKilled)
			{
				if(GameManager.EnemiesToKill == GameManager.EnemiesKilled)
				{
					ObjectsToActivate[i].SetActive(true);
				}
			}

			else if(enableAfter[i] == EnabelAfter.NoOfEnemyKilled)
			{
				if(GameManager.EnemiesKilled == NoOfEnemies)
				{
					ObjectsToActivate[i].SetActive(true);
				}
			}

			else if(enableAfter[i] == EnabelAfter.ThisEnemyKilled)
			{
				ObjectsToActivate[i].SetActive(true);
			}

		}

		// ----------- Disable ------------/
		for(int i = 0;i<ObjectsToDeActivate.Length;i++)
		{
			if(disableAfter[i] == DisableAfter.AllEnemyKilled)
			{
				if(GameManager.EnemiesToKill == GameManager.EnemiesKilled)
				{
					ObjectsToDeActivate[i].SetActive(false);
				}
			}
			
			else if(disableAfter[i] == DisableAfter.NoOfEnemyKilled)
			{
				if(GameManager.EnemiesKilled == NoOfEnemies)
				{
					ObjectsToDeActivate[i].SetActive(false);
				}
			}
			
			else if(disableAfter[i] == DisableAfter.ThisEnemyKilled)
			{
				ObjectsToDeActivate[i].SetActive(false);
			}
		}

		if(ToDestroy == true)
		{
			// DestroyTime is in seconds; if it is below five, the object is gone before
			// WaitToDisable resumes.
			Destroy(gameObject,DestroyTime);
		}

		if(RemoveMarker == true)
		{
			if(GetComponent<MapMarker>())
				GetComponent<MapMarker>().isActive = false;
		}

		if(LooseCondition == true)
		{
			GameManager.LevelFailed_Cause = "You donot need to kill him";
			GameManager.Level_Failed = true;
		}

		StartCoroutine("WaitToDisable");
	}

	IEnumerator WaitToDisable()
	{
		yield return new WaitForSeconds(5);

		if(GetComponent<CapsuleCollider>() != null)
		{
			Destroy(GetComponent<CapsuleCollider>());
		}

		if(GetComponent<Rigidbody>() != null)
		{
			Destroy(GetComponent<Rigidbody>());
		}

		if(GetComponent<Animator>() != null)
		{
			Destroy(GetComponent<Animator>());
		}

		if(GetComponent<NavMeshAgent>() != null)
		{
			Destroy(GetComponent<NavMeshAgent>());
		}

		for(int i = 0;i<ObjectsToDestroy.Length;i++)
		{
			Destroy(ObjectsToDestroy[i]);
		}

		// This component is included, so nothing on it can run afterwards.
		foreach (MonoBehaviour comp in GetComponents<MonoBehaviour>()) 
		{
			Destroy(comp);
		}
	}

}
