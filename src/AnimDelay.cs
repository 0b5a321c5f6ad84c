using UnityEngine;
using System.Collections;

public class AnimDelay : MonoBehaviour
{
	public float delay;
  	// Use this for initialization
	void Start ()
	{
		StartCoroutine("StartAnim");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public IEnumerator StartAnim ()
	{
		// The animation waits delay seconds, so a delay of 0 still defers by one frame.
		yield return new WaitForSeconds (delay);
		GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
}
