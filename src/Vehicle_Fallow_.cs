using UnityEngine;

/// <summary>
/// On each drivable car: the Transforms GameManager.TopDownToCar hands to the vehicle camera.
/// </summary>
public class Vehicle_Fallow_ : MonoBehaviour {

	public Transform target;
	public Transform targetFixedPosition;
}
