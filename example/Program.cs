// The start: plays Unity's part. It loads the menu, then reads one line a frame from standard input:
// key names pressed in that frame (Space, Return, Escape, R, Keypad0...), Horizontal=x and Vertical=y
// held until changed, "wait N" for N frames, "show" to print the screen, and "#" for a comment.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		UnityEngine.Random.InitState(1);
		Engine.Load("Menu");
		string line;
		while(!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			if(line.StartsWith("#") || line == "show")
			{
				Console.WriteLine(line == "show" ? Screen() : line);
				continue;
			}
			if(words.Length == 2 && words[0] == "wait")
				frames = int.Parse(words[1]);
			else
			{
				foreach(string word in words)
				{
					string[] axis = word.Split('=');
					if(axis.Length == 2)
						Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
					else
						Input.Press(Enum.Parse<KeyCode>(word));
				}
			}
			for(int i = 0; i < frames && !Application.quitRequested; i++)
				Engine.Frame();
		}
		Console.WriteLine(Application.quitRequested ? "Quit." : "End of input.");
	}

	static string Screen()
	{
		string screen = "[" + Engine.sceneName + "] time scale " + Time.timeScale;
		foreach(Image image in UnityEngine.Object.FindObjectsOfType<Image>())
			screen += "\n  " + image.name + ": " + image.sprite + " (fill " + image.fillAmount.ToString("F2") + ")";
		foreach(Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			screen += "\n  " + text.name + ": " + text.text;
		Car car = Car.instance;
		if(car != null)
			screen += "\n  car at " + car.body.position + ", velocity " + car.movementHandler.controller.velocity + ", " + car.toggleHandler.colorToggle.color;
		return screen;
	}
}
