// The start: does the engine's part. Builds the level, plays the mouse commands typed on standard
// input ("down X Y N", "up N": see README) and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;

// Runs the game from text commands: Level.Start sizes the screen, builds the scene through
// Engine.Load and steps one frame, then each input line sets the mouse and steps N frames through
// Level.Play. After each command it finds the spawner again, because a level load rebuilds the
// whole scene with Build and replaces it. It then prints the shown HUD texts and flags on one line
// and every live rigid body on the next.
Level.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 0) continue;
	// Any first word other than "down" releases the button. The frame count is always the last
	// word, so "up 5" and "down 240 400 5" both step 5 frames.
	bool down = word[0] == "down";
	// Positions are screen pixels on the 480 x 800 screen, at 10/800 world units per pixel: (240,
	// 400) is world (0, 0) and (240, 600) is world (0, 2.5).
	Level.Play(down, down ? float.Parse(word[1]) : 0, down ? float.Parse(word[2]) : 0, int.Parse(word[word.Length - 1]));
	FillerBallSpawner f = Level.Spawner();
	string[] hud = { f.timeLeftText.text, f.ballLeftText.text, f.livesLeftText.text, f.showscore.text, $"Task: {FillerBallSpawner.Task:0.00}", "Level: " + FillerBallSpawner.level,
		f.GameOverText.activeSelf ? "GAME OVER" : "", f.RestartButton.activeSelf ? "[restart]" : "", f.NextLevelButton.activeSelf ? "[next level]" : "" };
	Console.WriteLine(string.Join(" | ", hud.Where(text => text != "")));
	Console.WriteLine("balls:" + string.Concat(Engine.scene.Where(o => o && o.rigidbody2D != null).Select(o =>
		$" {o.name} {o.tag} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00}) size {o.renderer.bounds.size.x:0.00};")));
}

// The level's scene, as the Unity scene holds it: a field 6 wide and 10 high on a 480 x 800 screen.
public static class Level
{
	public static void Start()
	{
		Screen.width = 480;
		Screen.height = 800;
		Engine.Load(Build);
		Engine.Step();
	}

	public static void Play(bool down, float x, float y, int frames)
	{
		// Input.held stays set through all the frames, but a press is reported only on the first
		// of them, since Input.wasHeld is updated at the end of each step.
		Input.held = down;
		Input.mousePosition = new Vector3(x, y);
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	public static FillerBallSpawner Spawner() { return GameObject.Find("FillerBallSpawner").GetComponent<FillerBallSpawner>(); }

	static void Build()
	{
		Place("leftEdge", -3, 0);
		Place("rightEdge", 3, 0);
		Place("topEdge", 0, 5);
		Place("botEdge", 0, -5);
		FillerBallSpawner f = new GameObject("FillerBallSpawner").AddComponent<FillerBallSpawner>();
		f.timeLeftText = Text("TimeLeft");
		f.ballLeftText = Text("BallLeft");
		f.livesLeftText = Text("LivesLeft");
		f.showscore = Text("Score");
		f.RestartButton = new GameObject("RestartButton");
		f.GameOverText = new GameObject("GameOverText");
		f.NextLevelButton = new GameObject("NextLevelButton");
		f.Buttons = new GameObject("Buttons");
		f.fillerBallContainer = new GameObject("FillerBalls");
		f.fillerBall = Ball("fillerBall", "filledBall", 0.3f);
		f.fillerBall.AddComponent<Filler>();
		f.bombBall = Ball("bombBall", "filledBall", 0.3f);
		f.bombBall.AddComponent<Filler>();
		// The stub's physics finds a contact by the distance between centres: a killer of scale
		// 0.5 meets a ball of scale 0.3 when they are 0.25 + 0.15 = 0.4 units apart or closer.
		GameObject killer = Ball("killerBall", "killer", 0.5f);
		killer.AddComponent<ballMove>();
		killer.AddComponent<destroyOthers>();
		KillerBallSpawner k = new GameObject("KillerBallSpawner").AddComponent<KillerBallSpawner>();
		k.killerBall = killer;
		k.killerBallContainer = new GameObject("KillerBalls");
		OnClickedObject click = new GameObject("Clicks").AddComponent<OnClickedObject>();
		click.restart = f.RestartButton;
		click.nextlevel = f.NextLevelButton;
	}

	static void Place(string name, float x, float y) { new GameObject(name).transform.position = new Vector3(x, y); }

	static GUIText Text(string name) { return new GameObject(name).AddComponent<GUIText>(); }

	static GameObject Ball(string name, string tag, float scale)
	{
		GameObject ball = new GameObject(name, true) { tag = tag };
		ball.transform.localScale = new Vector3(scale, scale, 1);
		ball.AddComponent<Rigidbody2D>().gravityScale = 0;
		ball.AddComponent<Renderer>();
		return ball;
	}
}
