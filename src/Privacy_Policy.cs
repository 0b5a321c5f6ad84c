/*
 * Opens a fixed privacy policy page through Application.OpenURL whenever Policy_Btn is called.
 */
using UnityEngine;

public class Privacy_Policy : MonoBehaviour
{
	public void Policy_Btn ()
	{
		Application.OpenURL("http://studio.example/privacy.html");

	}
}
