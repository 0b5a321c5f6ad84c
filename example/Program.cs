// The start: plays the host's part. It loads the build's scenes from build index 0, runs the frame
// loop, takes typed commands (wait S, click NAME, key KEY) and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Start();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Trim().Split(' ', 2);
			if (words[0] == "wait" && words.Length == 2)
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words[0] == "click" && words.Length == 2)
			{
				Scenes.Click(words[1]);
				Host.Frame();
			}
			else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
			{
				Host.Press(key);
				Host.Frame();
			}
			else
			{
				Console.WriteLine("commands: wait SECONDS, click NAME, key Return");
				continue;
			}
			Print();
		}
	}

	// The active scene, then each active text, button, and image whose fill is below 1.
	static void Print()
	{
		var scene = SceneManager.GetActiveScene();
		Console.WriteLine($"== {scene.name} ({scene.buildIndex}) at {Time.time:0.##} s");
		foreach (var o in Host.Objects.Where(o => o.activeInHierarchy))
		{
			if (o.GetComponent<Text>() is Text text)
				Console.WriteLine($"  {o.name}: {text.text}");
			if (o.GetComponent<Button>() is Button button)
				Console.WriteLine($"  [{o.name}]" + (button.interactable ? "" : " (locked)"));
			if (o.GetComponent<Image>() is Image image && image.fillAmount < 1)
				Console.WriteLine($"  {o.name}: {image.fillAmount:0%} filled");
		}
	}
}
