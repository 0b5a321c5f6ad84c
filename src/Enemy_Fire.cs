/*
 * Aims this enemy at the player or, when a companion exists, at either one with equal chance, then
 * casts a ray from Origin and spawns BulletObj where it hits a player or companion. Shoot is
 * called from outside; Start must run first to cache the targets and the Muzzle_Flash child of
 * Gun.
 */
using UnityEngine;

public class Enemy_Fire : MonoBehaviour {
	
	GameObject Player; 
	GameObject Companion;
	GameObject Muzzle; 
	public GameObject Gun;
	public Transform Origin;
	RaycastHit R_Hit;
	public GameObject BulletObj;
	
	// Use this for initialization
	void Start () 
	{
		Player = GameManager._Player;

		if(GameManager._Companion != null)
		{
			Companion = GameManager._Companion;
		}
		
		Muzzle = Gun.transform.FindChild("Muzzle_Flash").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public void Shoot()
	{
		if(Companion != null)
		{
			if(Random.value<0.5)
			{
				transform.LookAt(Companion.transform);
			}
			else
			{
				transform.LookAt(Player.transform);
			}
		}
		else
		{
			transform.LookAt(Player.transform);
		}

		Vector3 Forw = Origin.TransformDirection(Vector3.forward);

		if(Muzzle != null)
		{
			Muzzle.SetActive(true);
			
			
			// The ray reaches 10 units along Origin's forward axis; a miss or a hit on any other
			// tag spawns nothing and plays no sound.
			if(Physics.Raycast(Origin.position,Forw, out R_Hit, 10))
			{
				if(R_Hit.collider.gameObject.tag == "Player" || R_Hit.collider.gameObject.tag == "CompanionAI")
				{
					if(GetComponent<AudioSource>()!=null)
					{
						GetComponent<AudioSource>().Play();
					}
					
					Instantiate(BulletObj,R_Hit.point, Quaternion.identity);
				}
				
			}
		}
	}
	
	
}
