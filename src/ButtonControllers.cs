/*
 * Moves the UI between the main menu, level select and gameplay panels. Each public button handler
 * starts a coroutine by name. The coroutines toggle the EasyTween on FadeObject twice, one second
 * apart, and swap the panels with SetActive. Menu items are toggled through their own EasyTween
 * components, so the same call both hides and shows them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonControllers : MonoBehaviour {
    public GameObject MainMenuPanel;
    public GameObject[] MainMenuItems;

    public GameObject LevelSelectPanel;

    public GameObject GamePlayScreen;

    public GameObject FadeObject;

    public Text LevelNameText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void BtnPlay()
    {
        StartCoroutine("MainMenu_To_LevelSelection");
    }
    public void BtnBack()
    {
        StartCoroutine("LevelSelection_To_MainMenu");
    }
    /// <summary>
    /// The label text is set before the fade starts, so the name is already in place when the
    /// gameplay screen appears.
    /// </summary>
    public void LevelLoader(string levelName)
    {
        LevelNameText.text = levelName;
        StartCoroutine("LevelSelection_To_GamePlay");
    }
    public IEnumerator MainMenu_To_LevelSelection()
    {
        // Every menu item's tween is toggled first, so the items animate out while the fade
        // begins.
        for(int i=0;i<MainMenuItems.Length;i++)
        {
            MainMenuItems[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // With a one-second wait after each fade toggle, the panels swap about two seconds after
        // the click.
        yield return new WaitForSeconds(1);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);        
        MainMenuPanel.SetActive(false);
        LevelSelectPanel.SetActive(true);
    }
    /// <summary>
    /// The panels are swapped at once, and the fade and menu item toggles then run over the next
    /// second.
    /// </summary>
    public IEnumerator LevelSelection_To_MainMenu()
    {
        LevelSelectPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        for (int i = 0; i < MainMenuItems.Length; i++)
        {
            MainMenuItems[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();            
        }
    }
    public IEnumerator LevelSelection_To_GamePlay()
    {
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();        
        // Unlike the menu-to-level transition, the panels swap right after the second fade toggle,
        // with no wait.
        LevelSelectPanel.SetActive(false);
        GamePlayScreen.SetActive(true);

    }
}
