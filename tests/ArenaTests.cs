/*
 * xUnit tests that build the arena, drive it through Arena.Run, Arena.Play or direct SendMessage
 * calls, and check labels, positions, velocities, tags and console output. Each test relies on the
 * static state and console capture set up in the constructor, so the tests run one at a time.
 * Random is seeded so the bots' choices repeat from run to run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts and the engine stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ArenaTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a fresh instance per test, so this clears the scene and resets the script
	/// statics before each test; the seed makes the bots' random choices the same on every run.
	/// </summary>
	public ArenaTests()
	{
		Engine.objects.Clear();
		controllerManager.highScore = int.MaxValue;
		Spawn.spawnCount = 0;
		ShowPanels.maxLives = 3;
		ShowPanels.maxBots = 2;
		ShowPanels.isAds = true;
		Random.InitState(1);
		System.Console.SetOut(output);
	}

	/// <summary>
	/// Feeds the lines to Arena.Play as if typed, one command per line.
	/// </summary>
	static void Play(params string[] lines) => Arena.Play(new StringReader(string.Join("\n", lines)));
	static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static GameObject Ball(string name) => GameObject.Find(name);

	/// <summary>
	/// maxBots must be set before Build, which creates one bot per count.
	/// </summary>
	static Rigidbody LoneBall()
	{
		ShowPanels.maxBots = 1;
		Arena.Build();
		return Ball("Bot1").GetComponent<Rigidbody>();
	}

	[Fact]
	public void MenuLabelsFollowTheChosenLivesAndBots()
	{
		Arena.Build();
		// One frame runs with the defaults; the labels must then follow the changed statics on the
		// next frame.
		Arena.Run(0.02f);
		ShowPanels.maxLives = 5;
		ShowPanels.maxBots = 4;
		Arena.Run(0.02f);
		Assert.Equal("Confirm at 5 Lives!", Label("Lives label"));
		Assert.Equal("Confirm at 4 Bots!", Label("Bots label"));
	}

	[Fact]
	public void PushSoundsAnswerTheirOwnButtonAndPauseTwoSeconds()
	{
		Arena.Build();
		// The second Push press, 1 s after the first, falls inside the two-second pause and gives
		// no sound; Push2 has its own pause; the last Push comes 2.1 s after the first and plays.
		Play("press Push", "run 1", "press Push", "press Push2", "run 1.1", "press Push", "run 0.02");
		string[] sounds = output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).ToArray();
		Assert.Equal(new[] { "sound: Push sound", "sound: Push2 sound", "sound: Push sound" }, sounds);
	}

	[Fact]
	public void SpinningBallTurnsTwoDegreesAFrame()
	{
		Arena.Build();
		Arena.Run(0.06f);
		// 0.06 s is 3 frames at 2 degrees each, giving 6.
		Assert.Equal(6, GameObject.Find("Spinning ball").transform.eulerAngles.y);
	}

	[Fact]
	public void OpponentWaitsThenPushesTaggedHitUntilTheCooldownEnds()
	{
		Arena.Build();
		GameObject bot = Ball("Bot1");
		// 1.9 s is 95 frames, still before the bot's first push.
		Arena.Run(1.9f);
		Assert.Equal(Vector3.zero, bot.GetComponent<Rigidbody>().velocity);
		// Up to 500 more frames (10 s) are allowed for the bot to push and take the hit tag.
		for (int i = 0; i < 500 && bot.tag != "hit"; i++)
		{
			Arena.Run(0.02f);
		}
		Assert.Equal("hit", bot.tag);
		Assert.NotEqual(0, bot.GetComponent<Rigidbody>().velocity.x * bot.GetComponent<Rigidbody>().velocity.z);
		// 37 more frames bring the tag back to Player.
		Arena.Run(0.74f);
		Assert.Equal("Player", bot.tag);
	}

	[Fact]
	public void LoneOpponentOnlyDrifts()
	{
		Rigidbody body = LoneBall();
		bool left = false, right = false;
		// 200 frames (4 s): with no rival, the x velocity must both fall and rise while z stays 0.
		for (int i = 0; i < 200; i++)
		{
			float x = body.velocity.x;
			Arena.Run(0.02f);
			left |= body.velocity.x < x;
			right |= body.velocity.x > x;
			Assert.Equal("Player", body.tag);
		}
		Assert.True(left && right);
		Assert.Equal(0, body.velocity.z);
	}

	[Fact]
	public void TouchPlaysBamAndAHitBallStuns()
	{
		Rigidbody body = LoneBall();
		Arena.Run(2.1f);
		Collider rival = new GameObject("Rival") { tag = "hit" }.AddComponent<Collider>();
		body.gameObject.SendMessage("OnTriggerEnter", rival);
		body.gameObject.SendMessage("OnTriggerStay", rival);
		Vector3 stunned = body.velocity;
		// For 30 frames the stun holds the velocity; 6 frames later it changes again.
		Arena.Run(0.6f);
		Assert.Equal(stunned, body.velocity);
		Arena.Run(0.12f);
		Vector3 drifting = body.velocity;
		Arena.Run(0.02f);
		Assert.NotEqual(drifting, body.velocity);
		Assert.Contains("sound: Bot1", output.ToString());
	}

	[Fact]
	public void FallLosesALifeRespawnsAndRecordsTheLowest()
	{
		Arena.Build();
		Arena.Run(0.02f);
		Assert.Null(Label("Score label"));
		// From 3 lives Bot1 falls once (2 left) and Bot2 twice (1 left), so Bot2 is the lowest.
		Play("fall Bot1", "fall Bot2", "fall Bot2", "run 0.02");
		Assert.Equal("Lowest is: Bot2 with 1 lives left!", Label("Score label"));
		Assert.Equal("(5, 0, 0)", Ball("Bot2").transform.position.ToString());
	}

	[Fact]
	public void RespawnPointShiftsRightBackLeftForwardAndWraps()
	{
		// Ten lives, so seven falls end no round.
		ShowPanels.maxLives = 10;
		Arena.Build();
		Arena.Run(0.02f);
		Transform point = GameObject.FindWithTag("Respawn").transform;
		string[] seen = Enumerable.Range(0, 7).Select(i =>
		{
			Play("fall Bot1", "run 0.02");
			return point.position.ToString();
		}).ToArray();
		// The point cycles through the corners of a 5-unit square and back to (0, 0, 0), which
		// shows twice in a row at the wrap.
		Assert.Equal(new[] { "(0, 0, 0)", "(5, 0, 0)", "(5, 0, -5)", "(0, 0, -5)", "(0, 0, 0)", "(0, 0, 0)", "(5, 0, 0)" }, seen);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RoundEndsWithLostWonAdAndMainMenu(bool ads)
	{
		// One life, so the first fall ends the round for Bot1.
		ShowPanels.maxLives = 1;
		ShowPanels.isAds = ads;
		Arena.Build();
		Play("run 0.02", "fall Bot1", "run 0.02");
		Assert.Equal("Bot1 Lost!", Label("Score label"));
		Assert.Equal(int.MaxValue, controllerManager.highScore);
		Vector3 lost = Ball("Bot1").GetComponent<Rigidbody>().velocity;
		// For a second the lost ball's velocity stays frozen and no low score is recorded.
		Arena.Run(1);
		Assert.Equal(lost, Ball("Bot1").GetComponent<Rigidbody>().velocity);
		Assert.Equal(int.MaxValue, controllerManager.highScore);
		// Two seconds later Bot1 is gone and Bot2 has won; after five more, the ad shows only when
		// ads are on, and the main menu loads.
		Arena.Run(2);
		Assert.Null(Ball("Bot1"));
		Assert.Equal("Bot2 Won!", Label("Score label"));
		Arena.Run(5);
		Assert.Equal(ads, output.ToString().Contains("ad shown"));
		Assert.EndsWith("scene loaded: main menu\n", output.ToString());
	}
}
