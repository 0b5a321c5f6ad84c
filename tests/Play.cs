using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays as the start does: the start's scenes, clicks, and what is printed.
static class Play
{
	public static void Load(int buildIndex)
	{
		Scenes.Register();
		Host.Start(buildIndex);
	}

	// A loaded object of that name, shown or not.
	public static GameObject Obj(string name) => Host.Objects.First(o => o.name == name);

	public static T Find<T>() => Host.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	public static void Click(string name)
	{
		Scenes.Click(name);
		Host.Frame();
	}

	public static string Output(Action act)
	{
		var before = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(before); }
		return output.ToString();
	}
}
