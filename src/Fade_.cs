using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// On GameManager.Fade_Screen. Fades its Image to black, switches the two lists while the screen
/// is black, and fades back, with the same 2-second fades as GameManager.
/// </summary>
public class Fade_ : MonoBehaviour {

	GameObject[] ToActivate;
	GameObject[] ToDeActivate;

	public void Fade_Func(GameObject[] Activate, GameObject[] DeActivate)
	{
		ToActivate = Activate;
		ToDeActivate = DeActivate;
		StartCoroutine("Co_Fade");
	}

	IEnumerator Co_Fade()
	{
		Image FadeImage = GetComponent<Image>();
		FadeImage.color = Color.black;
		FadeImage.canvasRenderer.SetAlpha(0);
		FadeImage.CrossFadeAlpha(1, 2, false);
		yield return new WaitForSeconds(2.0f);

		for(int i = 0 ; i < ToActivate.Length ; i++)
		{
			ToActivate[i].SetActive(true);
		}

		for(int i = 0 ; i < ToDeActivate.Length ; i++)
		{
			ToDeActivate[i].SetActive(false);
		}

		FadeImage.canvasRenderer.SetAlpha(1);
		FadeImage.CrossFadeAlpha(0, 2, false);
	}
}
