using UnityEngine;

/// <summary>
/// On the trigger that is a child of each drivable car. The player entering it makes it
/// GameManager.Current_Car_Gate and shows the enter button; leaving hides the button.
/// </summary>
public class Car_Gate : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			GameManager.Current_Car_Gate = gameObject;
			GameManager.UC.Btn_EnterCar.SetActive(true);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			GameManager.UC.Btn_EnterCar.SetActive(false);
		}
	}
}
