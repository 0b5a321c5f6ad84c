/*
 * Replaces Host.scenes with a Splash scene and an empty 1-Menu: the fade stays hidden until just
 * past 10 s, then within 2 more seconds the kept ChartboostTimer is destroyed, the fade is hidden
 * again and 1-Menu is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplashTests
{
	[Fact]
	public void Splash_fades_removes_the_timer_and_loads_the_menu()
	{
		GameObject fade = null, timer = null;
		Host.scenes = new (string, System.Action)[]
		{
			("Splash", () =>
			{
				fade = new GameObject("FadeObject");
				fade.AddComponent<EasyTween>();
				fade.SetActive(false);
				timer = new GameObject("ChartboostTimer");
				var splash = new GameObject("Splash").AddComponent<SplashController>();
				splash.isSplash = true;
				splash.FadeObject = fade;
				// Kept across the load so both can still be checked once 1-Menu is active.
				Object.DontDestroyOnLoad(fade);
				Object.DontDestroyOnLoad(timer);
			}),
			("1-Menu", () => { }),
		};
		Host.Start();
		Host.Run(9.9f);
		Assert.False(fade.activeSelf);
		Host.Run(0.2f);
		Assert.True(fade.activeSelf);
		Assert.True(timer);
		Host.Run(2);
		Assert.False(timer);
		Assert.False(fade.activeSelf);
		Assert.Equal("1-Menu", SceneManager.GetActiveScene().name);
	}
}
