/*
 * Loads level scenes with Play.Load, drives time with Host.Run and Host.Frame, and checks what
 * GameManager and its UIController show: the fade-in start panel, typed story text, the complete
 * and fail panels, pause, and the buttons that load another scene. Component fields are set inside
 * Host.Build, and typing is expected to have begun once Build returns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
	/// <summary>
	/// Read on each use, so it follows the level last loaded.
	/// </summary>
	static UIController UI => GameManager.UC;

	static Text Txt(string name) => new GameObject(name).AddComponent<Text>();

	[Fact]
	public void The_level_fades_in_shows_its_start_panel_and_Return_opens_the_dialogues()
	{
		Load(4);
		Assert.Equal("Chapter 4", UI.Txt_Chapter.text);
		Assert.Contains("Level 4", UI.Txt_LvlDescription.text);
		// At 0.9 s the start panel is still hidden; at 1.1 s it shows with the fade near half
		// alpha, which reaches zero a second later.
		Host.Run(0.9f);
		Assert.False(UI.Level_Start.activeSelf);
		Host.Run(0.2f);
		Assert.True(UI.Level_Start.activeSelf);
		Assert.InRange(UI.FadeImage.canvasRenderer.GetAlpha(), 0.4f, 0.5f);
		Host.Run(1);
		Assert.Equal(0, UI.FadeImage.canvasRenderer.GetAlpha(), 3);
		Host.Press(KeyCode.Return);
		Host.Frame();
		Assert.False(Obj("Panel_Anim").activeSelf);
		Host.Run(1);
		Assert.False(UI.Level_Start.activeSelf);
		Assert.True(UI.Dialogues.activeSelf);
	}

	[Fact]
	public void The_story_types_each_entry_and_Next_moves_on_then_shows_the_objective()
	{
		Load(1);
		UI.GM.Story = new[] { "ab", "c" };
		UI.Dialogues.SetActive(true);
		var talk = UI.Dialogues.GetComponent<Instructions>();
		// One character shows per 0.05 s; Next is still hidden as the last one lands, so the test
		// waits one more step before clicking.
		Assert.Equal("a", talk.txt.text);
		Host.Run(0.05f);
		Assert.Equal("ab", talk.txt.text);
		Assert.False(talk.NextBtn.activeSelf);
		Host.Run(0.05f);
		Click("Next");
		Assert.Equal("c", talk.txt.text);
		Host.Run(0.05f);
		// After the last entry Next opens InGame with the level's objective, which is not part of
		// Story.
		Assert.False(UI.InGame.activeSelf);
		Click("Next");
		Assert.True(UI.InGame.activeSelf);
		Assert.Equal("Reach the gate.", UI.Txt_Task.text);
		Assert.False(UI.Dialogues.activeSelf);

		talk.WinTrigger = true;
		talk.Btn_Next();
		Assert.True(GameManager.Level_Complete);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void In_game_instructions_show_their_objects_and_objective_after_the_story(bool win)
	{
		Load(1);
		var shown = new GameObject("Shown");
		var hidden = new GameObject("Hidden");
		In_Game_Instructions talk = null;
		Host.Build(() =>
		{
			talk = new GameObject("Talk").AddComponent<In_Game_Instructions>();
			talk.Story = new[] { "ab" };
			talk.txt = Txt("Line");
			talk.NextBtn = new GameObject("Next");
			talk.ObjectToActivate = new[] { shown };
			talk.ObjectToDeActivate = new[] { hidden };
			talk.Objective = "Find the key.";
			talk.Current_Text = Txt("Objective");
			talk.WinTrigger = win;
		});
		Assert.False(shown.activeSelf);
		Host.Run(0.1f);
		Assert.Equal("ab", talk.txt.text);
		// One call switches both lists, hides the instructions object and writes the objective;
		// GameOver follows a frame later only with WinTrigger.
		talk.Btn_Next();
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf || talk.gameObject.activeSelf);
		Assert.Equal("Find the key.", talk.Current_Text.text);
		Host.Frame();
		Assert.Equal(win, GameManager.GameOver);
	}

	[Fact]
	public void AutoType_types_pauses_clears_then_completes_and_shows_its_fade()
	{
		Load(1);
		AutoType type = null;
		Host.Build(() =>
		{
			type = new GameObject("Type").AddComponent<AutoType>();
			type.txt = Txt("Line");
			type.story = new[] { "ab" };
			type.WinTrigger = true;
			type.Fade_Obj = new GameObject("Fade_Obj");
			type.Fade_Obj.SetActive(false);
		});
		// 'a' shows on the first frame and 'ab' 0.05 s later; the full text is held for 1 s with
		// the fade hidden, then cleared with Fade_Obj shown by 1.1 s.
		Host.Frame();
		Assert.Equal("a", type.txt.text);
		Host.Run(0.05f);
		Assert.Equal("ab", type.txt.text);
		Host.Run(0.95f);
		Assert.False(type.Fade_Obj.activeSelf);
		Host.Run(0.1f);
		Assert.Equal("", type.txt.text);
		Assert.True(type.Fade_Obj.activeSelf);
		Host.Frame();
		Assert.True(GameManager.GameOver);
	}

	[Fact]
	public void A_cut_scene_types_each_entry_then_switches_its_objects()
	{
		Load(1);
		CutSceneStory story = null;
		Host.Build(() =>
		{
			story = new GameObject("Story").AddComponent<CutSceneStory>();
			story.txt = Txt("Line");
			story.Story = new[] { "ab", "c" };
			story.ObjectsToActivate = new[] { new GameObject("Shown") };
			story.ObjectsToDeActivate = new[] { new GameObject("Hidden") };
			story.ObjectsToActivate[0].SetActive(false);
		});
		// 'ab' is done by 0.1 s, 'c' shows within the next second, and the objects switch 0.05 s
		// after that last entry.
		Assert.Equal("a", story.txt.text);
		Host.Run(0.1f);
		Assert.Equal("ab", story.txt.text);
		Host.Run(1);
		Assert.Equal("c", story.txt.text);
		Assert.False(story.ObjectsToActivate[0].activeSelf);
		Host.Run(0.05f);
		Assert.True(story.ObjectsToActivate[0].activeSelf);
		Assert.False(story.ObjectsToDeActivate[0].activeSelf);
	}

	[Theory]
	[InlineData(3, 3, 4, "Level_Complete")]
	[InlineData(2, 3, 3, "Level_Complete")]
	[InlineData(10, 10, 10, "LastPanel")]
	public void Completing_a_level_fades_opens_its_panel_and_unlocks_the_next(int level, int unlocked, int after, string panel)
	{
		// Rows: level 3 with 3 unlocked raises the count to 4, level 2 with 3 leaves 3, and level
		// 10 with 10 leaves 10 and opens LastPanel.
		PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
		Load(level);
		Host.Run(2);
		GameManager.Level_Complete = true;
		Host.Frame();
		Assert.False(UI.TC.sticks[0].shown);
		// The panel opens 2 s after the flag, once the fade is past 0.9 alpha.
		Host.Run(1.9f);
		Assert.False(Obj(panel).activeSelf);
		Assert.InRange(UI.FadeImage.canvasRenderer.GetAlpha(), 0.9f, 1);
		Host.Run(0.1f);
		Assert.True(Obj(panel).activeSelf);
		Assert.Equal(after, PlayerPrefs.GetInt("LevelsUnlocked", 1));
	}

	[Fact]
	public void A_failed_level_shows_its_cause_and_the_fail_panel()
	{
		Load(1);
		// The cause is set before the flag so the fail text shows it on the next frame; the panel
		// waits 2 s.
		GameManager.LevelFailed_Cause = "Caught.";
		GameManager.Level_Failed = true;
		Host.Frame();
		Assert.Equal("Caught.", UI.Txt_Level_Failed.text);
		Assert.False(UI.Level_Fail.activeSelf);
		Host.Run(2);
		Assert.True(UI.Level_Fail.activeSelf);
	}

	[Fact]
	public void Pause_stops_game_time_and_Resume_brings_it_back()
	{
		Load(1);
		UI.InGame.SetActive(true);
		Click("Pause");
		Assert.False(GameManager.AllowMovement || UI.InGame.activeSelf || UI.B_Pause.activeSelf);
		Assert.True(UI.Level_Pause.activeSelf);
		// While paused, a second of host time leaves Time.time unchanged.
		float time = Time.time;
		Host.Run(1);
		Assert.Equal(time, Time.time);
		Click("Resume");
		Assert.True(GameManager.AllowMovement && UI.InGame.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(UI.B_Pause.activeSelf);
		Host.Run(1);
		Assert.True(UI.B_Pause.activeSelf);
		Assert.False(UI.Level_Pause.activeSelf);
	}

	/// <summary>
	/// Restart reloads the level, seen by its GameManager object; Next and Level select both reach
	/// the level select, and Main menu reaches the loading panel.
	/// </summary>
	[Theory]
	[InlineData("Restart", "Level_3", "GameManager")]
	[InlineData("Next", "1-Menu", "LevelSelectPanel")]
	[InlineData("Level select", "1-Menu", "LevelSelectPanel")]
	[InlineData("Main menu", "1-Menu", "GameLoadingPanel")]
	public void After_level_buttons_show_the_load_and_open_their_scene(string button, string scene, string panel)
	{
		Load(3);
		UI.Level_Complete.SetActive(true);
		Time.timeScale = 0;
		Click(button);
		// One frame after the click the bar reads 25% in text and fill; the scene switches within
		// 0.05 s.
		Host.Frame();
		Assert.Equal("25%", UI.AsyncProgress.text);
		Assert.Equal(0.25f, UI.AsyncImage.fillAmount);
		Host.Run(0.05f);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.True(Obj(panel).activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Small_handlers_change_what_they_name()
	{
		Load(1);
		UI.AllowMovement(false);
		Assert.False(GameManager.AllowMovement);
		UI.ActivateFade();
		Assert.True(UI.FadeObj.activeSelf);
		GameManager.Change_Task("Hide.");
		Assert.Equal("Hide.", UI.Txt_Task.text);
		GameManager.Txt_Crouch(true);
		Assert.True(UI.Txt_Crouch.activeSelf);
	}
}
