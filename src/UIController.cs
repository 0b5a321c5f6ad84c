/*
 * Holds the in-level UI references that GameManager's static helpers use, and handles button
 * actions. These include pausing and resuming through Time.timeScale, and restarting or leaving
 * the level through an async load whose progress Update shows. It also forwards the car enter and
 * exit buttons to GameManager's coroutines, which run on GM.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	public GameManager GM;

	public GameObject Level_Start;
	public GameObject Level_Complete;
	public GameObject Level_Fail;

	public GameObject Level_Load;
	public Text AsyncProgress;
	public Image AsyncImage;

	AsyncOperation async;
	bool bartrue = false;

	public GameObject Level_Pause;
	public GameObject B_Pause;

	public Text Txt_Chapter;
	public Text Txt_LvlDescription;

	public GameObject FadeObj;
	public GameObject LastPanel;

	public Image Health_Fill_Image;
	public Image Stamina_Fill_Image;

	public GameObject[] Car_Scene;
	public GameObject[] TopDownScene;

	public TouchController TC;
	public Image FadeImage;

	public GameObject Btn_EnterCar;
	public GameObject Btn_ExitCar;

	public GameObject Btn_Stealth;
	public GameObject Btn_Crouch;
	public GameObject MiniMap_Camera;
	public GameObject Dialogues;
	public GameObject InGame;
	public GameObject Txt_Crouch;
	public GameObject Txt_Sneak;
    public GameObject MiniMap;

	public Image DistanceCalculator;

	public Text Txt_Level_Failed;
	
	public Text Txt_Task;
	
	public GameObject FocusPanel;
	public GameObject TopDownController;
	void Start () {

	}

	void Update () {

		if (bartrue)
		{
			AsyncProgress.text = (int)(async.progress*100) + "%";
			AsyncImage.fillAmount = async.progress;
		}
		
		// The Return key acts as the start button.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			Btn_LevelStart();
		}
	}

	public void ActivateFade()
	{
		FadeObj.SetActive(true);
	}

	public void LevelComplete()
	{
		// LevelsUnlocked defaults to 1 and only advances when this scene's build index equals it
		// and it is below 10. For example, a stored 3 while finishing scene 3 becomes 4, while
		// replaying scene 2 leaves it at 3.
		if(PlayerPrefs.GetInt("LevelsUnlocked",1) == SceneManager.GetActiveScene().buildIndex && PlayerPrefs.GetInt("LevelsUnlocked",1) < 10)
		{
			PlayerPrefs.SetInt("LevelsUnlocked", SceneManager.GetActiveScene().buildIndex + 1);
		}
		
		// Build index 10 shows LastPanel instead of the usual completion panel.
		if(SceneManager.GetActiveScene().buildIndex == 10)
		{
			LastPanel.SetActive(true);
		}
		else
		{
			Level_Complete.SetActive(true);
		}
	}

	public void LevelFail()
	{
		Level_Fail.SetActive(true);
	}

	public void Btn_LevelStart()
	{
        StartCoroutine("Co_LevelStart");
	}
	
	public IEnumerator Co_LevelStart()
	{
		Level_Start.transform.FindChild("Panel_Anim").gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(1.0f);
		Dialogues.SetActive(true);
		Level_Start.SetActive(false);
		
	}

	public void Btn_Resume()
	{	
		GameManager.AllowMovement = true;
		Level_Pause.transform.FindChild("Panel_Anim").gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		// Time scale is restored before the coroutine starts, because WaitForSeconds counts scaled
		// time and would never finish at 0.
		Time.timeScale = 1f;
		StartCoroutine("_Btn_Resume");
		
	}
	
	IEnumerator _Btn_Resume()
	{
		InGame.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		B_Pause.SetActive(true);	
		Level_Pause.SetActive(false);
	}

	public void Btn_Pause()
	{
		GameManager.AllowMovement = false;
		InGame.SetActive(false);
		B_Pause.SetActive(false);
		// Freezing scaled time also stops physics and any scaled waits until Btn_Resume.
		Time.timeScale = 0.0f;

		Level_Pause.SetActive(true);
	}

	public void Btn_Restart()
	{
		// Time.timeScale is static and carries over into the next scene, so it is reset before
		// loading to keep that scene from starting frozen.
		Time.timeScale = 1.0f;
		bartrue = true;
		Level_Load.SetActive(true);
		StartCoroutine("LoadScene", SceneManager.GetActiveScene().name);
	}
	
	public void Btn_Next()
	{
		Time.timeScale = 1.0f;
		bartrue = true;
		Level_Load.SetActive(true);

		// Tells the menu scene which panel to open once it loads.
		GameManager.MenuScreen = "LevelSelect";

		StartCoroutine("LoadScene", "1-Menu");
	}

	public void Btn_LevelSelect()
	{
		Time.timeScale = 1.0f;
		bartrue = true;
		Level_Load.SetActive(true);
		
		GameManager.MenuScreen = "LevelSelect";

		StartCoroutine("LoadScene", "1-Menu");
	}

	public void Btn_MainMenu()
	{
		Time.timeScale = 1.0f;

		bartrue = true;
		Level_Load.SetActive(true);
		GameManager.MenuScreen = "MainMenu";
		StartCoroutine("LoadScene","1-Menu");
	}

	IEnumerator LoadScene(string Level)
	{
		async = SceneManager.LoadSceneAsync(Level, LoadSceneMode.Single);
		yield return null;
	}
	
	public void TopToCar()
	{
		Btn_EnterCar.SetActive(false);
		// Started on GM, so the coroutine runs on the GameManager object and uses its Player and
		// car fields.
		GM.StartCoroutine("TopDownToCar");
	}
	
	public void CarToTop()
	{
		Btn_ExitCar.SetActive(false);
		GM.StartCoroutine("CarToTopDown");
	}
	
	public void AllowMovement(bool Condition)
	{
		GameManager.AllowMovement = Condition;
	}
	
	public void RemoveFoucus(GameObject Obj)
	{
		// Only acts while the focus panel is open, so RemoveFocus does not re-parent an object
		// that was never focused.
		if(FocusPanel.activeInHierarchy)
		{
			GameManager.RemoveFocus(Obj);
		}
	}
}
