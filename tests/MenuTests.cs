/*
 * Loads the menu scene, build index 11, and checks how it opens and moves: GameManager.MenuScreen
 * picks the first panel, panels swap behind FadeObject in one-second steps, level buttons follow
 * the LevelsUnlocked count, a level button shows load progress, links print through the stub's
 * OpenURL, and AdmobScript is set up in the first scene and kept.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	[Theory]
	[InlineData("MainMenu", "GameLoadingPanel", "")]
	[InlineData("LevelSelect", "LevelSelectPanel", "")]
	[InlineData("Shop", "GameLoadingPanel", "Shop")]
	public void The_menu_opens_at_the_panel_MenuScreen_names(string menuScreen, string panel, string left)
	{
		// MainMenu and LevelSelect are cleared after use while Shop is kept, and Shop opens on the
		// loading panel.
		GameManager.MenuScreen = menuScreen;
		Load(11);
		Assert.True(Obj(panel).activeSelf);
		Assert.False(Obj("FadeObject").activeSelf);
		Assert.Equal(left, GameManager.MenuScreen);
	}

	[Fact]
	public void Back_returns_through_the_loading_panel_and_Play_opens_the_level_select()
	{
		GameManager.MenuScreen = "LevelSelect";
		Load(11);
		// Back shows the fade at once; a second later the loading panel is up, the level select
		// hidden and the fade gone.
		Click("Back");
		Assert.True(Obj("FadeObject").activeSelf);
		Host.Run(1);
		Assert.True(Obj("GameLoadingPanel").activeSelf);
		Assert.False(Obj("LevelSelectPanel").activeSelf);
		Assert.False(Obj("FadeObject").activeSelf);
		Host.Run(11);
		// Play hides itself at once, the fade comes after 1 s, and the panels swap at 2 s.
		Click("Play");
		Assert.False(Obj("Play").activeSelf);
		Host.Run(1);
		Assert.True(Obj("FadeObject").activeSelf);
		Host.Run(1);
		Assert.False(Obj("MainMenuPanel").activeSelf);
		Assert.True(Obj("LevelSelectPanel").activeSelf);
		Assert.False(Obj("FadeObject").activeSelf);
	}

	[Fact]
	public void Only_the_unlocked_levels_can_be_chosen()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		GameManager.MenuScreen = "LevelSelect";
		Load(11);
		// With 3 unlocked, Level 3 is still interactable and Level 4 is not, so the count is
		// inclusive.
		Assert.True(Obj("Level 3").GetComponent<Button>().interactable);
		Assert.False(Obj("Level 4").GetComponent<Button>().interactable);
	}

	[Fact]
	public void A_level_button_shows_the_load_progress_and_opens_that_level()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 2);
		GameManager.MenuScreen = "LevelSelect";
		Load(11);
		// The panel hides on click; progress then rises 25% per frame, and build index 2 is active
		// within 0.05 s.
		Click("Level 2");
		Assert.False(Obj("LevelSelectPanel").activeSelf);
		Host.Frame();
		Assert.Equal("25%", Obj("Progress").GetComponent<Text>().text);
		Assert.Equal(0.25f, Obj("LoadImage").GetComponent<Image>().fillAmount);
		Host.Frame();
		Assert.Equal("50%", Obj("Progress").GetComponent<Text>().text);
		Host.Run(0.05f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void The_links_open_their_addresses()
	{
		GameManager.MenuScreen = "MainMenu";
		Load(11);
		Host.Run(11);
		// The captured output holds one OpenURL line per call; the Privacy_Policy component and
		// the menu's policy link print the same address.
		string output = Output(() =>
		{
			Click("Rate us");
			Click("More games");
			Click("Privacy policy");
			new GameObject("Policy").AddComponent<Privacy_Policy>().Policy_Btn();
		});
		Assert.Equal(new[]
		{
			"OpenURL https://play.google.com/store/apps/details?id=com.example.prisonescape",
			"OpenURL https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en",
			"OpenURL http://studio.example/privacy.html",
			"OpenURL http://studio.example/privacy.html",
		}, output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void ButtonControllers_swaps_the_menu_panels_behind_the_fade()
	{
		Load(11);
		ButtonControllers menu = null;
		Host.Build(() =>
		{
			menu = new GameObject("Menu").AddComponent<ButtonControllers>();
			menu.MainMenuPanel = new GameObject("Main");
			menu.MainMenuItems = new[] { new GameObject("Item") };
			menu.MainMenuItems[0].AddComponent<EasyTween>();
			menu.LevelSelectPanel = new GameObject("Select");
			menu.GamePlayScreen = new GameObject("Play screen");
			menu.FadeObject = new GameObject("Fade");
			menu.FadeObject.AddComponent<EasyTween>();
			menu.LevelNameText = new GameObject("Name").AddComponent<Text>();
		});
		GameObject item = menu.MainMenuItems[0], fade = menu.FadeObject;
		menu.LevelSelectPanel.SetActive(false);
		menu.GamePlayScreen.SetActive(false);
		fade.SetActive(false);

		// The fade shows at once and hides after 1 s with the main menu still up; the panels swap
		// after the second.
		menu.BtnPlay();
		Assert.False(item.activeSelf);
		Assert.True(fade.activeSelf);
		Host.Run(1);
		Assert.False(fade.activeSelf);
		Assert.True(menu.MainMenuPanel.activeSelf);
		Host.Run(1);
		Assert.False(menu.MainMenuPanel.activeSelf);
		Assert.True(menu.LevelSelectPanel.activeSelf);

		// Back swaps the panels at once; the menu items return after the fade's second.
		menu.BtnBack();
		Assert.True(menu.MainMenuPanel.activeSelf && fade.activeSelf);
		Assert.False(menu.LevelSelectPanel.activeSelf || item.activeSelf);
		Host.Run(1);
		Assert.True(item.activeSelf);
		Assert.False(fade.activeSelf);

		menu.MainMenuPanel.SetActive(false);
		menu.LevelSelectPanel.SetActive(true);
		// The name is written at once, and the gameplay screen follows after 1 s.
		menu.LevelLoader("Level 3");
		Assert.Equal("Level 3", menu.LevelNameText.text);
		Assert.False(menu.GamePlayScreen.activeSelf);
		Host.Run(1);
		Assert.True(menu.GamePlayScreen.activeSelf);
		Assert.False(menu.LevelSelectPanel.activeSelf || fade.activeSelf);
	}

	[Fact]
	public void AnimDelay_toggles_its_tween_after_the_delay()
	{
		Load(11);
		Host.Build(() =>
		{
			var anim = new GameObject("Anim");
			anim.AddComponent<EasyTween>();
			anim.AddComponent<AnimDelay>().delay = 0.5f;
		});
		// At the 0.5 s delay the object is still active; the next frame toggles it off.
		Host.Run(0.5f);
		Assert.True(Obj("Anim").activeSelf);
		Host.Frame();
		Assert.False(Obj("Anim").activeSelf);
	}

	[Fact]
	public void Ads_are_requested_kept_across_scenes_and_shown_when_asked()
	{
		// Cleared so the test sees the first scene initialize ads again.
		Advertisement.isInitialized = false;
		Load(0);
		Assert.Contains("Interstitial requested", Output(Host.Frame));
		Assert.True(Advertisement.isInitialized);
		Assert.Equal("YOUR_GAME_ID", Advertisement.gameId);
		// After 12.1 s the menu scene is active and the AdmobScript is still found, kept through
		// the switch.
		Host.Run(12.1f);
		var ads = Find<AdmobScript>();
		Assert.Equal("1-Menu", SceneManager.GetActiveScene().name);

		// A requested show runs on the next frame, then a new interstitial is requested and showAd
		// is cleared.
		AdmobScript.adsshow();
		string output = Output(Host.Frame);
		Assert.Contains("Interstitial shown", output);
		Assert.EndsWith("Interstitial requested: ca-app-pub-0000000000000000/0000000000\n", output);
		Assert.False(AdmobScript.showAd);

		// With nothing loaded the request is dropped.
		typeof(AdmobScript).GetField("interstitial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(ads, new InterstitialAd("none"));
		AdmobScript.adsshow();
		Assert.Equal("", Output(Host.Frame));
		Assert.False(AdmobScript.showAd);
	}
}
