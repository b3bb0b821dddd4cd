// The start: plays the engine's part. It builds the arena scene, then reads from standard input
// the physics contacts, touch presses and frame runs that the engine would give the scripts.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Arena
{
	/// <summary>
	/// Length of one simulated frame in seconds; Run rounds a duration to whole frames of this
	/// size, so "run 1" gives 50 frames.
	/// </summary>
	const float frame = 0.02f;

	public static void Main(string[] args)
	{
		// Optional arguments override the starting lives and bot count; they must be set before
		// Build, which reads maxBots, and a non-numeric argument makes int.Parse throw.
		if (args.Length > 0)
		{
			ShowPanels.maxLives = int.Parse(args[0]);
		}
		if (args.Length > 1)
		{
			ShowPanels.maxBots = int.Parse(args[1]);
		}
		Build();
		Play(Console.In);
	}

	public static void Build()
	{
		new GameObject("Score label").AddComponent<Text>().gameObject.AddComponent<score>();
		new GameObject("Lives label").AddComponent<Text>().gameObject.AddComponent<updateTheScore>();
		new GameObject("Bots label").AddComponent<Text>().gameObject.AddComponent<updateNumBots>();
		new GameObject("Spinning ball").AddComponent<rotateTheseBalls>();
		new GameObject("Push sound").AddComponent<AudioSource>().gameObject.AddComponent<pushSound>();
		new GameObject("Push2 sound").AddComponent<AudioSource>().gameObject.AddComponent<pushSound1>();
		new GameObject("Respawn point") { tag = "Respawn" };
		new GameObject("Hole") { tag = "hole" }.AddComponent<Collider>();
		// Bots are named Bot1 to BotN and spaced 10 units apart on x; a count of 0 or less builds
		// none.
		for (int i = 1; i <= ShowPanels.maxBots; i++)
		{
			GameObject ball = new GameObject("Bot" + i) { tag = "Player" };
			ball.transform.position = new Vector3(10 * i, 0, 0);
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<Collider>();
			ball.AddComponent<AudioSource>();
			ball.AddComponent<AIMovement>();
		}
	}

	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / frame); i++)
		{
			Engine.Frame(frame);
		}
	}

	/// <summary>
	/// Gives the named object's collider, or null when the word is missing, no object has that name
	/// or the object is not a bot.
	/// </summary>
	static Collider Ball(string[] words, int at)
	{
		GameObject ball = words.Length > at ? GameObject.Find(words[at]) : null;
		return ball?.GetComponent<AIMovement>() == null ? null : ball.GetComponent<Collider>();
	}

	public static void Play(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			Collider ball = Ball(words, 1), other = Ball(words, 2);
			// Invariant culture so "0.5" parses in any locale; a missing or unparsable time falls
			// through to the error message.
			if (command == "run" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				Run(seconds);
				foreach (GameObject shown in Engine.objects)
				{
					if (shown.GetComponent<AIMovement>() != null || shown.tag == "Respawn")
					{
						Console.WriteLine(shown.name + " " + shown.tag + " " + shown.transform.position);
					}
					else if (shown.GetComponent<rotateTheseBalls>() != null)
					{
						Console.WriteLine(shown.name + " at " + shown.transform.eulerAngles.y + " degrees");
					}
				}
			}
			else if (command == "fall" && ball != null)
			{
				// Feeds the ball a stay contact with the hole's collider; if no object is tagged
				// hole, FindWithTag gives null and this throws.
				ball.gameObject.SendMessage("OnTriggerStay", GameObject.FindWithTag("hole").GetComponent<Collider>());
			}
			else if (command == "touch" && ball != null && other != null)
			{
				// Enter then Stay, the order that a first contact brings.
				ball.gameObject.SendMessage("OnTriggerEnter", other);
				ball.gameObject.SendMessage("OnTriggerStay", other);
			}
			else if (command == "press" && words.Length > 1)
			{
				// The button counts as down only until the end of the next frame, when
				// Engine.Frame clears it.
				ETCInput.Press(words[1]);
			}
			else if (command != "")
			{
				// Blank lines give an empty command and are skipped without a message.
				Console.WriteLine("can't read \"" + line + "\": run SECONDS, fall BALL, touch BALL OTHER or press BUTTON, with a ball in the scene");
			}
		}
	}
}
