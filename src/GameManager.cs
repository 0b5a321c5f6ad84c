/*
 * Holds level-wide state in static fields, so other scripts such as TriggerSystem and UIController
 * can end the level or toggle in-game UI without holding a reference. Awake copies inspector
 * fields into these statics, resets the per-level flags and starts the fade-in. Update polls
 * Level_Complete and Level_Failed and starts the matching end coroutine. TopDownToCar and
 * CarToTopDown swap between the on-foot and driving object sets behind a two-second fade, and
 * FixedUpdate shows the exit-car button only while the entered car is nearly still.
 * Current_Car_Gate must be assigned before TopDownToCar runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{	
	public UIController uicontroller;
	/// <summary>
	/// Static copy of uicontroller set in Awake; every static helper below goes through it, so none
	/// of them may run before this object's Awake.
	/// </summary>
	public static UIController UC;
	
	/// <summary>
	/// Any script may set these to request the end of the level; Update consumes each one on the
	/// following frame.
	/// </summary>
	public static bool Level_Complete;
	public static bool Level_Failed;
	
	public int LevelEnemies;
	public static int EnemiesKilled;
	public static int EnemiesToKill;

    public string Txt_Chapter;
    public string Txt_LvlDescription;
    public string StartPanelText;

	public static bool C;
	public static bool IsCrouch;
	public GameObject Player;

	public EVP.VehicleCameraController VCC;
	/// <summary>
	/// Object whose parent is the car being entered; TopDownToCar reads its parent to find the car
	/// and its Rigidbody.
	/// </summary>
	public static GameObject Current_Car_Gate;
	public static GameObject Current_Car;
	Rigidbody Current_Car_Rigidbody;
	
	[HideInInspector]
	public bool Check_Car_Speed;
	
	public string[] Story;
	public static GameObject _Player;
	public static bool Run_;
	
	public GameObject Fade_Screen;
	public static Fade_ Fade_Script;
	
	public GameObject[] ActivateOnCar;
	public GameObject[] DeActivateOnCar;
	
	public bool ActivateObj;
	public static bool GameOver;
	public static string LevelFailed_Cause;
	/// <summary>
	/// Being static, it outlives scene loads. UIController writes it before loading the menu scene,
	/// and HomeButtonControllers reads it there to pick a panel and then clears it.
	/// </summary>
	public static string MenuScreen = string.Empty;
	/// <summary>
	/// Other scripts read this flag; it is cleared by pausing and by some triggers, and set again
	/// on resume, on RemoveFocus and in Awake.
	/// </summary>
	public static bool AllowMovement = true;
	
	public GameObject Companion;
	public static GameObject _Companion;
	
	void Awake()
	{
		if(Companion != null)
		{
			_Companion = Companion;
		}
		
		Run_ = false;
		GameOver = false;
		AllowMovement = true;
		
		_Player = Player;
		UC = uicontroller;
		
		EnemiesToKill = LevelEnemies;
		EnemiesKilled = 0;
		
		
		// Both Text fields on the UIController must be assigned, or Awake throws here before the
		// fade-in starts.
		UC.Txt_Chapter.text = Txt_Chapter;
		UC.Txt_LvlDescription.text = Txt_LvlDescription;
		
		Fade_Script = Fade_Screen.GetComponent<Fade_>();
		
		// Started by name, which a later StopCoroutine call could use with the same string.
		StartCoroutine("LevelStart");
	}
	
	void Start()
	{

	}
	
	void Update()
	{
		if(Level_Complete)
		{
			StartCoroutine("LevelComplete");
			// The flag is cleared right after the coroutine starts, so each request runs the end
			// sequence once instead of every frame.
			Level_Complete = false;
		}
		
		if(Level_Failed)
		{
			StartCoroutine("LevelFail");
			Level_Failed = false;
		}
	}
	
	public static void ChangeFoucs(GameObject Obj)
	{
		UC.FocusPanel.SetActive(true);
		Obj.transform.parent = UC.FocusPanel.transform;
	}
	
	public static void RemoveFocus(GameObject Obj)
	{
		AllowMovement = true;
		UC.FocusPanel.SetActive(false);
		Obj.transform.parent = UC.TopDownController.transform;
	}
	
	public static void StealthButton(bool Condition)
	{
		UC.Btn_Stealth.SetActive(Condition);
	}
	
	public static void Txt_Crouch(bool Condition)
	{
		UC.Txt_Crouch.SetActive(Condition);
	}
	
	public static void Txt_Sneak(bool Condition)
	{
		UC.Txt_Sneak.SetActive(Condition);
	}
	
	void FixedUpdate()
	{
		if(Check_Car_Speed)
		{
			// Uses a 0.1 threshold on speed. At a speed of 0.05 the button is shown, and at 0.3 it
			// is hidden. The activeInHierarchy checks make sure SetActive is only called when the
			// state actually changes.
			if(Current_Car_Rigidbody.velocity.magnitude <= 0.1f && UC.Btn_ExitCar.activeInHierarchy == false)
			{
				UC.Btn_ExitCar.SetActive(true);
			}
			else if(Current_Car_Rigidbody.velocity.magnitude > 0.1f && UC.Btn_ExitCar.activeInHierarchy == true)
			{
				UC.Btn_ExitCar.SetActive(false);
			}
		}
	}
	
	public static void Change_Task(string task)
	{
		UC.Txt_Task.text = task;
	}

    public IEnumerator LevelStart()
    {
        FadeFromBlack(UC.FadeImage);
        yield return new WaitForSeconds(1.0f);
        UC.Level_Start.SetActive(true);
    }
    
    public IEnumerator LevelComplete()
    {
    	GameOver = true;
        // Assumes the TouchController has at least one stick; element 0 is the one turned off
        // during end and car transitions.
        UC.TC.sticks[0].DisableGUI();
        FadeToBlack(UC.FadeImage);
        // Two-second wait matches the duration of the cross-fade, so the result panel appears once
        // the screen is fully black.
        yield return new WaitForSeconds(2.0f);
        UC.LevelComplete();
    }
    
    public IEnumerator LevelFail()
    {
    	UC.Txt_Level_Failed.text = LevelFailed_Cause;
    	GameOver = true;
        UC.TC.sticks[0].DisableGUI();
        FadeToBlack(UC.FadeImage);
        yield return new WaitForSeconds(2.0f);
        UC.LevelFail();
    }

    public IEnumerator TopDownToCar()
    {
        FadeToBlack(UC.FadeImage);
        UC.TC.sticks[0].DisableGUI();
        yield return new WaitForSeconds(2.0f);

        for (int i = 0; i < UC.TopDownScene.Length; i++)
        {
            UC.TopDownScene[i].SetActive(false);
        }

        for (int i = 0; i < UC.Car_Scene.Length; i++)
        {
            UC.Car_Scene[i].SetActive(true);
        }
		// The car is the gate's parent, so the gate has to be a direct child of the vehicle's root
		// object.
		Current_Car = Current_Car_Gate.transform.parent.gameObject;
		Current_Car_Rigidbody = Current_Car.GetComponent<Rigidbody>();
		
		// Parenting the inactive player to the gate makes it ride along, so on exit it stands
		// where the car stopped.
		Player.transform.parent = Current_Car_Gate.transform;
		Current_Car_Gate.transform.parent.GetComponent<EVP.VehicleStandardInput>().enabled = true;
		VCC.target = Current_Car.GetComponent<Vehicle_Fallow_>().target;
		VCC.targetFixedPosition = Current_Car.GetComponent<Vehicle_Fallow_>().targetFixedPosition;
		Current_Car_Rigidbody.isKinematic = false;
		Player.SetActive(false);
		Check_Car_Speed = true;
		Player.transform.localEulerAngles = Vector3.zero;
		
		FadeFromBlack(UC.FadeImage);
		
		// Cars tagged "InitCar" skip the extra activate and deactivate sets.
		if(ActivateObj && Current_Car.tag != "InitCar")
		{
			for(int i = 0 ; i < ActivateOnCar.Length ; i++)
			{
				ActivateOnCar[i].SetActive(true);
			}
			
			for(int i = 0 ; i < DeActivateOnCar.Length ; i++)
			{
				DeActivateOnCar[i].SetActive(false);
			}
		}
    }
    
    public IEnumerator CarToTopDown()
    {
        FadeToBlack(UC.FadeImage);
       
        yield return new WaitForSeconds(2.0f);

        for (int i = 0; i < UC.TopDownScene.Length; i++)
        {
            UC.TopDownScene[i].SetActive(true);
        }

        for (int i = 0; i < UC.Car_Scene.Length; i++)
        {
            UC.Car_Scene[i].SetActive(false);
        }
        
        UC.TC.sticks[0].EnableGUI();
        
		Current_Car.GetComponent<EVP.VehicleStandardInput>().enabled = false;
		Current_Car_Rigidbody.isKinematic = true;
		Player.transform.parent = null;
		Current_Car = null;
		// The references are cleared, and Check_Car_Speed is set to false just below so that
		// FixedUpdate stops reading the Rigidbody.
		Current_Car_Rigidbody = null;
		Player.SetActive(true); 
		Check_Car_Speed = false;
        
        FadeFromBlack(UC.FadeImage);
        UC.Btn_ExitCar.SetActive(false);
    }
    
    /// <summary>
    /// Resets the renderer alpha to 0 before fading, so the fade always starts from clear even if
    /// an earlier fade was cut short; it goes to opaque over two seconds of scaled time.
    /// </summary>
    void FadeToBlack(Image blackScreen)
    {
    	blackScreen.color = Color.black;
    	blackScreen.canvasRenderer.SetAlpha(0);
        blackScreen.CrossFadeAlpha(1, 2, false);
    }
 
    void FadeFromBlack(Image blackScreen)
    {
        blackScreen.color = Color.black;
		blackScreen.canvasRenderer.SetAlpha(1);
        blackScreen.CrossFadeAlpha(0, 2, false);
    }
    
    /// <summary>
    /// Pass true marks success. In both cases the in-game UI and minimap are hidden through
    /// Fade_Func. Only build indices 2, 7 and 10 end the level; in any other scene the fade is the
    /// only effect.
    /// </summary>
    public static void ReturnFromLock(bool Pass)
    {
       	if(Pass)
    	{
   			Fade_Script.Fade_Func(new GameObject[]{}, new GameObject[]{UC.InGame, UC.MiniMap});
   			
   			switch(SceneManager.GetActiveScene().buildIndex)
    		{
				case 2 :
					Level_Complete = true;
				break;
				
				case 7 :
					Level_Complete = true;
				break;
				
				case 10 :
					Level_Complete = true;
				break;
				
				default :			
				break;
			}
   			
    	}
    	else
    	{
   			Fade_Script.Fade_Func(new GameObject[]{}, new GameObject[]{UC.InGame, UC.MiniMap});
   			
   			switch(SceneManager.GetActiveScene().buildIndex)
    		{
				case 2 :
					LevelFailed_Cause = "You cut the wrong wire.";
					Level_Failed = true;
				break;
				
				case 7 :
					LevelFailed_Cause = "You cut the wrong wire.";
					Level_Failed = true;
				break;
				
				case 10 :
					LevelFailed_Cause = "You cut the wrong wire.";
					Level_Failed = true;
				break;
				
				default:
				break;
			}
    	}
    }
}
