using UnityEngine;

/// <summary>
/// On the Player: shows either the gun or the punch.
/// </summary>
public class Character_Weapons : MonoBehaviour {

	public GameObject Gun;
	public GameObject Punch;

	public void Gun_Only()
	{
		Gun.SetActive(true);
		Punch.SetActive(false);
	}

	public void Punch_Only()
	{
		Gun.SetActive(false);
		Punch.SetActive(true);
	}
}
