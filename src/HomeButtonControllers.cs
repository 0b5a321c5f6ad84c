/*
 * Drives the menu scene. Awake reads GameManager.MenuScreen, which a gameplay scene leaves behind,
 * to open either the level select or the loading panel, and clears it once it has been used. The
 * buttons start coroutines that run panel animations with one-second waits in between, and
 * LevelLoader starts an async scene load whose progress Update shows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeButtonControllers : MonoBehaviour
{
	public GameObject GameLoadingPanel;
	public GameObject MainMenuPanel;
	public GameObject LevelSelectPanel;
	public GameObject FadeObject;
	public GameObject LevelLoadPanel;
	public Text AsyncProgress;
	public Image LoadImage;

	AsyncOperation async;
	/// <summary>
	/// Keeps Update from reading async before a load has been started.
	/// </summary>
	bool bartrue = false;
	void Awake()
	{
		if(GameManager.MenuScreen == "MainMenu")
		{
			FadeObject.SetActive(false);
			GameLoadingPanel.SetActive(true);
			GameManager.MenuScreen = string.Empty;
		}
		else if(GameManager.MenuScreen == "LevelSelect")
		{
			FadeObject.SetActive(false);
			LevelSelectPanel.SetActive(true);
			GameManager.MenuScreen = string.Empty;
		}
		else
		{
			FadeObject.SetActive(false);
			GameLoadingPanel.SetActive(true);
		}
	}
	
	void Update()
	{
		
		if(bartrue)
		{
			// Progress runs from 0 to 1, so 0.45 shows "45%" and fills the bar to 0.45.
			AsyncProgress.text = (int)(async.progress*100) + "%";
			LoadImage.fillAmount = async.progress;
		}
	}


	public void BtnPlay()
	{
		StartCoroutine("MainMenu_To_LevelSelection");
	}

	public void Rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.prisonescape");
	}

	public void Moregames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}

	public void Policy_Btn()
	{
		Application.OpenURL("http://studio.example/privacy.html");
	}

	public void BtnBack()
	{
		StartCoroutine("LevelSelection_To_MainMenu");
	}

	public void LevelLoader(int levelIndex)
	{

		// levelIndex is used as a build index, passed through to the coroutine by its string name.
		StartCoroutine("LevelSelection_To_GamePlay", levelIndex);
	}

	public IEnumerator MainMenu_To_LevelSelection()
	{
		MainMenuPanel.GetComponent<MainMenuAnim>().MainMenuCloseAnim();
		yield return new WaitForSeconds(1.0f);
		// The fade object's animation is triggered twice: once to cover the screen and once, after
		// the panels are swapped, to reveal it again.
		FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(1.0f);
		MainMenuPanel.SetActive(false);
		LevelSelectPanel.SetActive(true);
		FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(1.0f);
	}

	public IEnumerator LevelSelection_To_MainMenu()
	{
		FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(1.0f);
		GameLoadingPanel.SetActive(true);
		LevelSelectPanel.SetActive(false);
		FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public IEnumerator LevelSelection_To_GamePlay(int LevelIndex)
	{
		LevelSelectPanel.SetActive(false);
		LevelLoadPanel.SetActive(true);
		bartrue = true;
		async = SceneManager.LoadSceneAsync(LevelIndex, LoadSceneMode.Single);
		yield return null;
	}
}
