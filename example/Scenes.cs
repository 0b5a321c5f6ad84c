// The build's scenes, made in code as Unity would load them from the build's scene list. Art is
// blank: objects carry only the components the scripts use. The tests load the same scenes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and registers it under its build index. Each builder wires every
/// script field it needs, so nothing has to be looked up later. Objects are created under
/// Host.Build, so scripts wake only after the whole scene exists.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The slot is the build index: 0 is Splash, 1 to 10 are Level_1 to Level_10, and 11 is
		// "1-Menu". Host.Index resolves a name to its slot, so loading "1-Menu" by name picks 11.
		Host.scenes = new (string, Action)[12];
		Host.scenes[0] = ("Splash", Splash);
		for (int i = 1; i <= 10; i++)
		{
			// C# shares one for-loop variable across iterations. Without this copy, every lambda
			// would read its final value 11 and build Level(11).
			int n = i;
			Host.scenes[n] = ("Level_" + n, () => Level(n));
		}
		Host.scenes[11] = ("1-Menu", Menu);
	}

	// Clicks the active, interactable button of that name; another click does nothing.
	public static void Click(string name) =>
		Host.Objects.Select(o => o.GetComponent<Button>())
			.FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy && b.interactable && b.gameObject.name == name)
			?.onClick.Invoke();

	/// <summary>
	/// The parent is set before the active state. Both setters call Host.Refresh, which does
	/// nothing while a scene builds.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// AddComponent wakes nothing during a build. Awake and OnEnable run once Host.Build returns,
	/// and only for scripts whose object is then active in the hierarchy.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		Obj(name, parent, active).AddComponent<T>();

	/// <summary>
	/// This returns the GameObject, not the Button, so callers can show or hide the button with
	/// SetActive.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, Action click, bool active = true)
	{
		var b = Add<Button>(name, parent, active);
		b.onClick.AddListener(click);
		return b.gameObject;
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// A fill starts at 0, so Program.Print lists it as "0% filled" whenever its panel is active.
	/// </summary>
	static Image Fill(string name, GameObject parent)
	{
		var i = Add<Image>(name, parent);
		i.fillAmount = 0;
		return i;
	}

	static void Splash()
	{
		var splash = Add<SplashController>("Splash");
		splash.isSplash = true;
		// The fade object starts inactive, and each EasyTween call toggles it.
		splash.FadeObject = Add<EasyTween>("FadeObject", null, false).gameObject;
		Add<AdmobScript>("Ads").gameObject.AddComponent<UnityAds>();
	}

	static void Menu()
	{
		var home = Add<HomeButtonControllers>("Menu");
		home.FadeObject = Add<EasyTween>("FadeObject").gameObject;
		home.GameLoadingPanel = Obj("GameLoadingPanel", null, false);
		home.MainMenuPanel = Obj("MainMenuPanel", null, false);
		var loading = home.GameLoadingPanel.AddComponent<SplashController>();
		loading.PreviousPanel = home.GameLoadingPanel;
		loading.CurrentPanel = home.MainMenuPanel;
		loading.FadeObject = home.FadeObject;

		// The items open with the menu.
		string[] names = { "Play", "Rate us", "More games", "Privacy policy" };
		Action[] clicks = { home.BtnPlay, home.Rateus, home.Moregames, home.Policy_Btn };
		// This is a chained assignment: items and MainMenuItems are the same array, so filling
		// items fills the script's list.
		var items = home.MainMenuPanel.AddComponent<MainMenuAnim>().MainMenuItems = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			items[i] = Btn(names[i], home.MainMenuPanel, clicks[i], false);
			items[i].AddComponent<EasyTween>();
		}

		home.LevelSelectPanel = Obj("LevelSelectPanel", null, false);
		// Levels and levels are one array. Button "Level k" sits at index k-1.
		var levels = home.LevelSelectPanel.AddComponent<LevelChecker>().Levels = new GameObject[10];
		for (int i = 0; i < levels.Length; i++)
		{
			// This keeps Register's numbering: button "Level 1" loads build index 1, which is
			// Level_1.
			int buildIndex = i + 1;
			levels[i] = Btn("Level " + buildIndex, home.LevelSelectPanel, () => home.LevelLoader(buildIndex));
			// Every level starts locked. Click skips buttons that are not interactable, and Print
			// marks them "(locked)".
			levels[i].GetComponent<Button>().interactable = false;
		}
		Btn("Back", home.LevelSelectPanel, home.BtnBack);

		home.LevelLoadPanel = Obj("LevelLoadPanel", null, false);
		home.AsyncProgress = Txt("Progress", home.LevelLoadPanel);
		home.LoadImage = Fill("LoadImage", home.LevelLoadPanel);
	}

	static void Level(int n)
	{
		var gm = Add<GameManager>("GameManager");
		var ui = Add<UIController>("UI");
		gm.uicontroller = ui;
		ui.GM = gm;
		gm.Txt_Chapter = "Chapter " + n;
		gm.Txt_LvlDescription = "Level " + n + ": get out of the prison unseen.";
		gm.Story = new[] { "The guards change shift at night.", "Stay in the shadows.", "Find a way out." };
		gm.LevelEnemies = 2;
		// Both fields share one empty array.
		gm.ActivateOnCar = gm.DeActivateOnCar = new GameObject[0];
		gm.VCC = Add<EVP.VehicleCameraController>("Camera");
		gm.Player = Obj("Player");
		// Car_Gate's triggers compare against this tag.
		gm.Player.tag = "Player";
		gm.Player.AddComponent<CapsuleCollider>().size = new Vector3(1, 2, 1);
		var weapons = gm.Player.AddComponent<Character_Weapons>();
		// This starts in the state Punch_Only leaves: gun hidden, punch shown.
		weapons.Gun = Obj("Gun", gm.Player, false);
		weapons.Punch = Obj("Punch", gm.Player);
		ui.FadeImage = Add<Image>("Fade");
		// Fade_ gets its Image from its own object, so Fade_ must sit on the same object as
		// FadeImage. That object is also Fade_Screen.
		ui.FadeImage.gameObject.AddComponent<Fade_>();
		gm.Fade_Screen = ui.FadeImage.gameObject;
		ui.FadeObj = Obj("FadeObj", null, false);

		ui.Level_Start = Obj("Level_Start", null, false);
		var startAnim = Add<EasyTween>("Panel_Anim", ui.Level_Start).gameObject;
		ui.Txt_Chapter = Txt("Chapter", startAnim);
		ui.Txt_LvlDescription = Txt("Description", startAnim);
		Btn("Start", startAnim, ui.Btn_LevelStart);

		ui.InGame = Obj("InGame", null, false);
		ui.Txt_Task = Txt("Task", ui.InGame);
		ui.MiniMap = Obj("MiniMap", ui.InGame);
		ui.B_Pause = Btn("Pause", ui.InGame, ui.Btn_Pause);
		ui.TC = Add<TouchController>("TouchController", ui.InGame);
		ui.TC.sticks = new[] { new TouchStick() };
		ui.FocusPanel = Obj("FocusPanel", ui.InGame, false);
		ui.TopDownController = Obj("TopDownController", ui.InGame);
		ui.Btn_EnterCar = Btn("Enter car", ui.TopDownController, ui.TopToCar, false);
		// The lambda reads ui.Btn_Stealth at click time. By then the field holds this button's
		// object.
		ui.Btn_Stealth = Btn("Stealth", ui.TopDownController, () => ui.RemoveFoucus(ui.Btn_Stealth), false);
		// Txt has no active flag, so these texts are hidden after they are created.
		ui.Txt_Crouch = Txt("Crouch", ui.TopDownController, "Crouch").gameObject;
		ui.Txt_Crouch.SetActive(false);
		ui.Txt_Sneak = Txt("Sneak", ui.TopDownController, "Sneak").gameObject;
		ui.Txt_Sneak.SetActive(false);
		var carControls = Obj("CarControls", ui.InGame, false);
		ui.Btn_ExitCar = Btn("Exit car", carControls, ui.CarToTop, false);
		ui.Car_Scene = new[] { carControls };
		ui.TopDownScene = new[] { ui.TopDownController };

		ui.Dialogues = Obj("Dialogues", null, false);
		var talk = ui.Dialogues.AddComponent<Instructions>();
		talk.UC = ui;
		talk.txt = Txt("Dialogue", ui.Dialogues);
		// Several buttons are named "Next" or "Restart". Scenes.Click picks the first active,
		// interactable one in creation order, so only the one on the currently open panel
		// responds.
		talk.NextBtn = Btn("Next", ui.Dialogues, talk.Btn_Next, false);
		talk.ObjectToActivate = new[] { ui.InGame };
		talk.ObjectToDeActivate = new GameObject[0];
		talk.Objective = "Reach the gate.";
		talk.Current_Text = ui.Txt_Task;

		ui.Level_Complete = EndPanel("Level_Complete", ui);
		Btn("Next", ui.Level_Complete, ui.Btn_Next);
		ui.Level_Fail = EndPanel("Level_Fail", ui);
		ui.Txt_Level_Failed = Txt("Failed", ui.Level_Fail);
		ui.LastPanel = EndPanel("LastPanel", ui);
		ui.Level_Pause = EndPanel("Level_Pause", ui);
		Obj("Panel_Anim", ui.Level_Pause).AddComponent<EasyTween>();
		Btn("Resume", ui.Level_Pause, ui.Btn_Resume);
		ui.Level_Load = Obj("Level_Load", null, false);
		ui.AsyncProgress = Txt("Progress", ui.Level_Load);
		ui.AsyncImage = Fill("Loading", ui.Level_Load);
	}

	// A closed panel with the after-level buttons.
	static GameObject EndPanel(string name, UIController ui)
	{
		// Each end panel starts closed. Its three buttons share names across panels, which Click
		// resolves through the active panel.
		var panel = Obj(name, null, false);
		Btn("Restart", panel, ui.Btn_Restart);
		Btn("Level select", panel, ui.Btn_LevelSelect);
		Btn("Main menu", panel, ui.Btn_MainMenu);
		return panel;
	}
}
