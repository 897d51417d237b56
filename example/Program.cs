// The start: plays the Unity player's part. Loads scene 0 ("init"), then every scene the game asks for,
// runs frames, prints what the screen shows and reads typed input, a command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Press takes GUI points measured from the top left, while tap and drag take screen points
	/// from the bottom left; this text is printed at start and again for any unknown verb.
	/// </summary>
	const string Help = "input: wait SECONDS | click TEXT | press X Y (GUI point, top left) | tap X Y [X Y ...] | drag X Y DX DY (screen points, bottom left) | look NAME | fire | aim | back | pick LEADERBOARD | load SCENE | pause | resume | quit";

	public static void Main()
	{
		// Scene names come from Scenes.Names, where index 0 is "init", and Scenes.Build is handed
		// over as the builder called with each name.
		Host.scenes = Scenes.Names;
		Host.build = Scenes.Build;
		Host.realtime = true;
		Console.WriteLine(Help);
		Host.Start();
		Host.Run(0.1f);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// Splits into at most two parts, the verb and everything after it, so "click Play Now"
			// passes "Play Now" whole.
			string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) { Host.Frame(); continue; }
			try { Command(w[0], w.Length > 1 ? w[1] : ""); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
		if (!Host.quit) Application.Quit();
	}

	static float[] Numbers(string s)
	{
		return s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
	}

	// A finger for each X Y pair, all touching in the same frame.
	static Touch[] Fingers(float[] n, TouchPhase phase)
	{
		// Pairs are read from the front and an odd last number is dropped: "tap 10 20 30 40" gives
		// finger 0 at (10,20) and finger 1 at (30,40).
		return Enumerable.Range(0, n.Length / 2).Select(i => new Touch { fingerId = i, position = new Vector2(n[2 * i], n[2 * i + 1]), phase = phase }).ToArray();
	}

	public static void Command(string verb, string arg)
	{
		float[] n;
		switch (verb)
		{
			case "wait": Host.Run(arg.Length == 0 ? 1f : Numbers(arg)[0]); break;
			case "click": Host.Click(arg); break;
			case "fire": Host.Click("A"); break;
			case "aim": Host.Click("Z"); break;
			case "press": n = Numbers(arg); Host.ClickAt(n[0], n[1]); break;
			case "tap":
				n = Numbers(arg);
				Host.Touch(Fingers(n, TouchPhase.Began));
				Host.Touch(Fingers(n, TouchPhase.Ended));
				break;
			case "drag":
				n = Numbers(arg);
				var from = new Vector2(n[0], n[1]);
				var delta = new Vector2(n[2], n[3]);
				Host.Touch(new[] { new Touch { position = from, phase = TouchPhase.Began } });
				// One Moved touch carries the whole delta: "drag 100 100 50 0" turns the player by
				// 50 × 0.1 = 5 degrees about the vertical axis in TouchLook at sensitivity 1.
				Host.Touch(new[] { new Touch { position = from + delta, deltaPosition = delta, phase = TouchPhase.Moved } });
				Host.Touch(new[] { new Touch { position = from + delta, phase = TouchPhase.Ended } });
				break;
			case "look":
				GameObject target = Host.Objects.FirstOrDefault(g => g.name == arg && g.activeInHierarchy);
				if (target == null) { Console.WriteLine("? no object " + arg); break; }
				GameObject.FindGameObjectWithTag("Player").transform.LookAt(target.transform);
				Host.Frame();
				break;
			case "back": Host.Key(KeyCode.Escape); break;
			case "pick": Leaderboard.Pick(arg); Host.Frame(); break;
			case "load": Application.LoadLevel(arg); Host.Frame(); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("? " + Help); break;
		}
	}
}
