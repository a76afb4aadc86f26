/*
 * Each fact loads a scene with Engine.Load and drives it with the same command lines a user types
 * into Engine.Run, then checks script fields or the returned status text. Each frame is 0.02 s, so
 * frame counts below are seconds times 50. Scene objects and input live in static lists that Load
 * and Run overwrite.
 */
using System;
using UnityEngine;
using Xunit;

// one test a job of shared/JOBS.md, through the example's scenes and frames; beside it, the cases its own test misses
public class JobTests
{
	/// <summary>
	/// The PlayerMovement of the active object named Player, looked up again after each load.
	/// </summary>
	static PlayerMovement Player() => GameObject.Find("Player").GetComponent<PlayerMovement>();

	// loads NewSteve and holds no leg until the player has started
	static PlayerMovement StartedPlayer()
	{
		Engine.Load("NewSteve");
		var player = Player();
		// Each "0 0" runs one frame; the loop never ends if the player never starts.
		while (!player.started)
			Engine.Run("0 0");
		return player;
	}

	// the angle one step with these legs adds (a step uses the legs read the frame before)
	static float Turn(PlayerMovement player, string legs)
	{
		// This first run only puts the legs in effect; the angle change is measured over the
		// second run.
		Engine.Run(legs);
		float angle = player.angle;
		Engine.Run(legs);
		return player.angle - angle;
	}

	/// <summary>
	/// Counts the foods whose Bite child is active.
	/// </summary>
	static int Shown(GameObject[] foods) => Array.FindAll(foods, f => f.transform.GetChild(0).gameObject.activeSelf).Length;

	[Fact]
	public void WalkerWaitsThreeSecondsThenStarts()
	{
		Engine.Load("NewSteve");
		var player = Player();
		// 149 frames is 2.98 s, so there is no start yet and the held legs leave speed at 0; two
		// more frames make 3.02 s.
		Assert.DoesNotContain("startWalk", Engine.Run("1 1 149"));
		Assert.False(player.started);
		Assert.Equal(0, player.speed);
		Assert.Contains("startWalk", Engine.Run("0 0 2"));
		Assert.True(player.started);
	}

	[Fact]
	public void LegsSteerSpeedAngleAndBody()
	{
		var player = StartedPlayer();
		Engine.Run("0 0");
		Assert.Equal(1 / 512f, player.transform.position.z);
		Assert.Equal(-MathF.Sin(3.6f * MathF.PI / 180), player.transform.forward.x, 5);
		Engine.Run("0 0 15");
		Assert.Equal(0.03125f, player.speed);
		Engine.Run("0 0 10");
		float x = player.transform.position.x;
		Engine.Run("0 0");
		// One frame moves the body by the whole speed, not scaled by the 0.02 s step; here the
		// move is along negative x.
		Assert.Equal(x - 0.03125f, player.transform.position.x, 5);
		Engine.Run("1 1 2");
		Assert.Equal(0.03125f + 2 / 512f, player.speed);
		Engine.Run("1 1 30");
		Assert.Equal(0.125f, player.speed);
		Engine.Run("-1 -1 60");
		Assert.Equal(-0.0625f, player.speed);
		// One leg at full axis turns 3 degrees a step, opposite full legs turn 6, and "1 -1" also
		// brings speed to 0.
		Assert.Equal(-3, Turn(player, "1 0"));
		Assert.Equal(-3, Turn(player, "0 -1"));
		Assert.Equal(3, Turn(player, "0 1"));
		Assert.Equal(3, Turn(player, "-1 0"));
		Assert.Equal(-6, Turn(player, "1 -1"));
		Assert.Equal(0, player.speed);
		Assert.Equal(6, Turn(player, "-1 1"));
	}

	[Fact]
	public void AngleWrapsPastZeroAnd360AndPartialAxisCountsAsZero()
	{
		var player = StartedPlayer();
		Engine.Run("1 0 32");
		// The angle stays within 0 to 360: 357 here, and after four "0 1" frames it wraps to 3.
		Assert.Equal(357, player.angle);
		Engine.Run("0 1 4");
		Assert.Equal(3, player.angle);
		Assert.Equal(-3, Turn(player, "1 0.5"));
	}

	[Fact]
	public void SpeedSettlesOnDefaultFromAbove()
	{
		var player = StartedPlayer();
		Engine.Run("1 1 40");
		Engine.Run("0 0 60");
		Assert.Equal(0.03125f, player.speed);
	}

	[Fact]
	public void EachLegAnimatesFastOnlyAtFullAxis()
	{
		Engine.Load("NewSteve");
		string status = Engine.Run("1 0.5");
		Assert.Contains("leftFast", status);
		Assert.Contains("rightSlow", status);
		Assert.DoesNotContain("leftSlow", status);
		Assert.DoesNotContain("rightFast", status);
		status = Engine.Run("-0.5 -1");
		Assert.Contains("leftSlow", status);
		Assert.Contains("rightFast", status);
	}

	[Fact]
	public void ClockCountsDownOnceStartedAndKillsBelowZero()
	{
		var player = StartedPlayer();
		Assert.Equal(15, player.timeLeft);
		Assert.Contains("Timer \"Time: 14.98 sec.\"", Engine.Run("0 0"));
		// 1 + 747 frames is 14.96 s, leaving 0.04; three more frames make 15.02 s, which is below
		// zero and kills the player.
		Engine.Run("0 0 747");
		Assert.False(player.isDead);
		Engine.Run("0 0 3");
		Assert.True(player.isDead);
	}

	[Fact]
	public void FoodAddsScoreAndFourSeconds()
	{
		var player = StartedPlayer();
		Engine.Run("eat 5");
		Assert.Equal(5, player.score);
		Assert.Contains("Scrumptious \"Score:5.\"", Engine.Run("0 0"));
		// "eat 5" runs no frame, so the following frame gives 15 + 4 - 0.02 = 18.98.
		Assert.Equal(18.98f, player.timeLeft, 4);
	}

	[Fact]
	public void StartShowsTwoFoodsNeitherFirstNorLast()
	{
		// Repeated because the foods shown are picked at random on each load.
		for (int load = 0; load < 30; load++)
		{
			Engine.Load("NewSteve");
			var foods = Player().foods;
			Assert.Equal(2, Shown(foods));
			Assert.False(foods[0].transform.GetChild(0).gameObject.activeSelf);
			Assert.False(foods[9].transform.GetChild(0).gameObject.activeSelf);
		}
	}

	[Fact]
	public void ObstacleKillsAndOtherTriggersChangeNothing()
	{
		var player = StartedPlayer();
		Engine.Run("0 0 5");
		float speed = player.speed;
		// The food trigger leaves sound, death and speed as they were; the obstacle sets turtle
		// and sound at once, with no frame run.
		Assert.Contains("sound False", Engine.Run("enter Food"));
		Assert.False(player.isDead);
		Assert.Equal(speed, player.speed);
		string status = Engine.Run("enter Obstacle");
		Assert.Contains("turtle", status);
		Assert.Contains("sound True", status);
		Assert.True(player.isDead);
		var position = player.transform.position;
		float timeLeft = player.timeLeft;
		// Once dead, full legs change neither speed, position nor the clock.
		Assert.DoesNotContain("startWalk", Engine.Run("1 1 5"));
		Assert.Equal(0, player.speed);
		Assert.Equal(position, player.transform.position);
		Assert.Equal(timeLeft, player.timeLeft);
	}

	[Fact]
	public void RestartLoadsAFreshNewSteve()
	{
		var player = StartedPlayer();
		Engine.Run("eat 3");
		// Restart takes one frame, so Player() afterwards finds the freshly built object.
		Engine.Run("restart");
		var fresh = Player();
		Assert.NotSame(player, fresh);
		Assert.Equal(15, fresh.timeLeft);
		Assert.Equal(0, fresh.score);
		Assert.False(fresh.started);
		Assert.Equal(2, Shown(fresh.foods));
	}

	[Fact]
	public void MenuWalkerStartsAtZeroAndHasNoRestart()
	{
		Engine.Load("Menu");
		var walker = GameObject.Find("Walker").GetComponent<MenuMovement>();
		Assert.DoesNotContain("startWalk", Engine.Run("0 0 149"));
		Assert.Contains("startWalk", Engine.Run("0 0 2"));
		Assert.Equal(0, walker.angle);
		Engine.Run("0 0 16");
		Assert.Equal(0.03125f, walker.speed);
		Assert.Contains("leftFast", Engine.Run("1 0 2"));
		// The first "1 0" frame still uses the old legs, so only one 3-degree step is taken,
		// wrapping 0 to 357.
		Assert.Equal(357, walker.angle);
		Engine.Run("restart");
		// Restart has no effect in Menu, so the same walker remains.
		Assert.Same(walker, GameObject.Find("Walker").GetComponent<MenuMovement>());
		Assert.Contains("turtle", Engine.Run("enter Obstacle"));
		float angle = walker.angle;
		Assert.DoesNotContain("startWalk", Engine.Run("1 0 5"));
		Assert.True(walker.isDead);
		Assert.Equal(0, walker.speed);
		Assert.Equal(angle, walker.angle);
	}

	[Fact]
	public void LightPulsesEvery81Steps()
	{
		Engine.Load("NewSteve");
		var light = GameObject.Find("Light").GetComponent<Light>();
		Engine.Run("0 0 80");
		// The pulse comes on frame 81, setting range 136 and intensity 7, then falls by 4 and 1/3
		// each frame back to 7 and 0.4; the next pulse is 81 frames later, at frame 162.
		Assert.Equal(7, light.range);
		Assert.Equal(0.4f, light.intensity);
		Engine.Run("0 0");
		Assert.Equal(136, light.range);
		Assert.Equal(7, light.intensity, 4);
		Engine.Run("0 0");
		Assert.Equal(132, light.range);
		Assert.Equal(20 / 3f, light.intensity, 4);
		Engine.Run("0 0 40");
		Assert.Equal(7, light.range);
		Assert.Equal(0.4f, light.intensity);
		Engine.Run("0 0 39");
		Assert.Equal(7, light.range);
		Engine.Run("0 0");
		Assert.Equal(136, light.range);
	}

	[Fact]
	public void CountdownShowsWarningsAndGoesBelowZero()
	{
		Engine.Load("Menu");
		var timer = GameObject.Find("Countdown").GetComponent<Timer>();
		Engine.Run("0 0");
		Assert.Equal(":14.98", timer.timerText.text);
		// 248 frames leave 10.04 s and 251 leave 9.98; 497 frames leave 5.06 and 502 leave 4.96;
		// after 802 frames the text shows -1.04.
		Engine.Run("0 0 247");
		Assert.False(timer.tenSec.activeSelf);
		Engine.Run("0 0 3");
		Assert.True(timer.tenSec.activeSelf);
		Assert.False(timer.fiveSec.activeSelf);
		Engine.Run("0 0 246");
		Assert.False(timer.fiveSec.activeSelf);
		Engine.Run("0 0 5");
		Assert.True(timer.fiveSec.activeSelf);
		Engine.Run("0 0 300");
		Assert.StartsWith(":-", timer.timerText.text);
	}
}
