/*
 * From build index 0 with MenuScreen empty, 1-Menu is active by 22.5 s but without Play; a second
 * later the main menu buttons exist and the loading panel does not.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void The_game_opens_on_the_main_menu_after_the_splash_and_the_loading_screen()
	{
		GameManager.MenuScreen = string.Empty;
		Play.Load(0);
		Host.Run(22.5f);
		Assert.Equal("1-Menu", SceneManager.GetActiveScene().name);
		Assert.False(GameObject.Find("Play"));
		Host.Run(1);
		Assert.All(new[] { "Play", "Rate us", "More games", "Privacy policy" }, name => Assert.True(GameObject.Find(name)));
		Assert.False(GameObject.Find("GameLoadingPanel"));
	}
}
