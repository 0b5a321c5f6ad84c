/*
 * Runs a timed intro each time the object is enabled, and isSplash picks which one. Splash fades
 * and then loads the "1-Menu" scene. LoadScreen fades, replaces PreviousPanel with CurrentPanel
 * and starts that panel's menu item animation. Both remove any object named ChartboostTimer before
 * moving on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class SplashController : MonoBehaviour
{
	public GameObject PreviousPanel;
	public GameObject CurrentPanel;

    public GameObject FadeObject;
	public bool isSplash;
	// Use this for initialization
	void OnEnable ()
	{

        if(!isSplash)
        {
            StartCoroutine("LoadScreen");
        }
        else
        {
            StartCoroutine("Splash");
        }

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public IEnumerator LoadScreen ()
	{
        // Ten seconds pass before the fade is toggled twice, one second apart.
        yield return new WaitForSeconds(10);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // Find is called twice, once to test for the object and once to get it for Destroy.
        if (GameObject.Find("ChartboostTimer") != null)
		{
			Destroy (GameObject.Find ("ChartboostTimer"));

		}
                PreviousPanel.SetActive(false);
        		CurrentPanel.SetActive (true);
                // CurrentPanel needs a MainMenuAnim component for this call to work.
                CurrentPanel.GetComponent<MainMenuAnim>().MainMenuOpenAnim();
	}
    public IEnumerator Splash()
    {
        yield return new WaitForSeconds(10);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(2);
        if (GameObject.Find("ChartboostTimer") != null)
        {
            Destroy(GameObject.Find("ChartboostTimer"));

        }
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        SceneManager.LoadScene("1-Menu");
    }

}
