/*
 * Plays whole games through Level.Start and Level.Play and checks the HUD texts, buttons, balls,
 * level number and ad calls that the game's scripts produce. NewGame resets the shared statics and
 * sends Console output to a StringWriter, where AdsShown counts the stub's interstitial lines. The
 * helpers then press and release the mouse at screen points, with one frame lasting 1/50 s.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share statics, so every test stands in this one class and they run one at a time.
public class GameTests
{
	StringWriter ads = new StringWriter();

	// A new game at the given level; by default it waits until the first killer balls have flown off.
	FillerBallSpawner NewGame(int level, int frames = 150)
	{
		Console.SetOut(ads);
		// Statics outlive both a reload and the previous test, so each game sets the level and
		// canSpawn before building.
		FillerBallSpawner.level = level;
		FillerBallSpawner.canSpawn = true;
		Input.held = false;
		Level.Start();
		Level.Play(false, 0, 0, frames);
		return Level.Spawner();
	}

	int AdsShown() { return ads.ToString().Split('\n').Count(l => l.Contains("show interstitial")); }

	static GameObject[] Killers() { return Engine.scene.Where(o => o && o.tag == "killer").ToArray(); }

	// Puts a killer on the centre of the screen and holds a ball there.
	static void HoldOnKiller(int frames)
	{
		// (0, 0) is where screen pixel (240, 400) maps, so a ball pressed there overlaps the
		// killer.
		Killers()[0].transform.position = new Vector3(0, 0);
		Level.Play(true, 240, 400, frames);
	}

	// Taps n balls side by side across the middle, each dropped at its smallest size.
	static void DropSmallBalls(int n)
	{
		for (int i = 0; i < n; i++)
		{
			// Pixel x 80 is world -2, and each ball lands 15 px, or 0.1875 units, to the right of
			// the last.
			Level.Play(true, 80 + 15 * i, 400, 1);
			Level.Play(false, 0, 0, 1);
		}
	}

	[Fact]
	public void LevelStartsWithFullHudAndHiddenButtons()
	{
		FillerBallSpawner f = NewGame(2, 1);
		Assert.Equal(new[] { "Time: 60", "Balls: 20", "Lives: 3" }, new[] { f.timeLeftText.text, f.ballLeftText.text, f.livesLeftText.text });
		Assert.False(f.GameOverText.activeSelf || f.RestartButton.activeSelf || f.NextLevelButton.activeSelf || f.Buttons.activeSelf);
		Assert.Equal(0.7 * (6 + 10), FillerBallSpawner.Task, 5);
	}

	[Fact]
	public void PressSpawnsGrowsAndReleaseDropsTheBall()
	{
		FillerBallSpawner f = NewGame(2);
		Level.Play(true, 240, 600, 11);
		GameObject ball = FillerBallSpawner.currentBall;
		// Screen (240, 600) is world (0, (600 - 400) × 10/800) = (0, 2.5).
		Assert.Equal(new Vector3(0, 2.5f), ball.transform.position);
		// After 11 held frames the scale is expected to be 0.3 + 10 × 0.05 = 0.8.
		Assert.Equal(0.3f + 10 * 0.05f, ball.transform.localScale.x, 4);
		Assert.Equal("Balls: 19", f.ballLeftText.text);
		Level.Play(false, 0, 0, 5);
		float r = ball.renderer.bounds.size.x / 2f;
		// Task should drop by a third of the ball's area, with 3.14 used for π.
		Assert.Equal(0.7 * 16 - 3.14 * r * r / 3.0, FillerBallSpawner.Task, 5);
		Assert.True(ball.transform.position.y < 2.5f);

		// Pixel y 790 is world 4.875, near the top edge; a press there is expected to give no
		// ball.
		Level.Play(true, 240, 790, 3);
		Assert.False(FillerBallSpawner.currentBall);
	}

	[Fact]
	public void HeldBallStopsGrowingWhenAFallingBallTouchesIt()
	{
		NewGame(2);
		// The first ball is dropped at world y 3.75, and the second is held at -3.75 until the
		// falling one reaches it.
		Level.Play(true, 240, 700, 1);
		Level.Play(false, 0, 0, 1);
		Level.Play(true, 240, 100, 60);
		GameObject held = FillerBallSpawner.currentBall;
		float size = held.transform.localScale.x;
		Level.Play(true, 240, 100, 10);
		Assert.False(held.GetComponent<Filler>().canGrow);
		Assert.Equal(size, held.transform.localScale.x);
		Assert.True(size < 0.3f + 59 * 0.05f);
	}

	[Fact]
	public void KillerDestroysHeldBallAndTakesALife()
	{
		FillerBallSpawner f = NewGame(2);
		HoldOnKiller(5);
		Assert.False(FillerBallSpawner.currentBall);
		Assert.Equal(2, destroyOthers.livesLeft);
		Assert.Equal("Lives: 2", f.livesLeftText.text);
		Assert.Empty(Engine.scene.Where(o => o && o.tag == "filledBall"));
		Level.Play(false, 0, 0, 1);
		Level.Play(true, 240, 100, 1);
		Assert.True(FillerBallSpawner.currentBall);
	}

	[Fact]
	public void LevelCompleteShowsNextLevelAndAClickRaisesTheLevel()
	{
		FillerBallSpawner f = NewGame(2);
		// Nineteen small balls, then a last one held for 130 frames at the centre, are expected to
		// bring Task to zero or below.
		DropSmallBalls(19);
		Level.Play(true, 240, 400, 130);
		Level.Play(false, 0, 0, 2);
		string time = f.timeLeftText.text;
		Level.Play(false, 0, 0, 100);
		Assert.True(FillerBallSpawner.Task <= 0);
		Assert.True(f.NextLevelButton.activeSelf && f.Buttons.activeSelf);
		Assert.False(f.GameOverText.activeSelf);
		Assert.Equal(time, f.timeLeftText.text);
		Assert.Equal(1, AdsShown());

		Level.Play(true, 240, 400, 1);
		Level.Play(false, 0, 0, 1);
		Assert.Equal(3, FillerBallSpawner.level);
		Assert.False(Level.Spawner().NextLevelButton.activeSelf);
		Assert.Equal(3, Killers().Length);
		foreach (GameObject k in Killers())
		{
			Vector3 p = k.transform.position;
			Vector2 v = k.rigidbody2D.velocity;
			Assert.InRange(p.x, -3f, 3f);
			Assert.InRange(p.y, -5f, 5f);
			// Each new killer should start inside the field with a speed between 3 and 6.
			Assert.InRange(Math.Sqrt(v.x * v.x + v.y * v.y), 3 - 1e-4, 6 + 1e-4);
		}
	}

	[Theory]
	[InlineData("time")]
	[InlineData("balls")]
	[InlineData("lives")]
	public void GameOverShowsScoreAndAClickRestartsAtLevelTwo(string cause)
	{
		FillerBallSpawner f = NewGame(3);
		// 3000 frames are 60 s, the clock's full time.
		if (cause == "time") Level.Play(false, 0, 0, 3000);
		if (cause == "balls") DropSmallBalls(20);
		for (int i = 0; cause == "lives" && i < 3; i++)
		{
			HoldOnKiller(2);
			Level.Play(false, 0, 0, 1);
		}
		Level.Play(false, 0, 0, 1);
		Assert.True(f.GameOverText.activeSelf && f.RestartButton.activeSelf && f.Buttons.activeSelf);
		Assert.Equal(cause == "balls" ? "Your Score is: 40" : "Your Score is: 0", f.showscore.text);
		Assert.Equal(2, FillerBallSpawner.level);
		Assert.Equal(1, AdsShown());

		Level.Play(true, 240, 400, 1);
		Level.Play(false, 0, 0, 1);
		f = Level.Spawner();
		Assert.False(f.GameOverText.activeSelf);
		Assert.Equal(new[] { "Time: 60", "Lives: 3" }, new[] { f.timeLeftText.text, f.livesLeftText.text });
		Assert.Equal(2, Killers().Length);
	}

	[Fact]
	public void FromLevelSixAPressSpawnsABombBall()
	{
		NewGame(6);
		Level.Play(true, 240, 400, 1);
		// The stub names each copy after its prefab, with "(Clone)" added.
		Assert.Equal("bombBall(Clone)", FillerBallSpawner.currentBall.name);
	}
}
