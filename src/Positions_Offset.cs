/*
 * Moves the assigned player to this object's position each time this object is enabled.
 */
using UnityEngine;

public class Positions_Offset : MonoBehaviour {

	public GameObject Player;

	void OnEnable () {
		Player_Pos();
	}
	
	void Update () {
	
	}

	public void Player_Pos(){
		Player.transform.position = gameObject.transform.position;
	}
}
