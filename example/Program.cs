// The start: the host's part. It builds level 0 as Unity's scene would and turns typed commands
// into touches, keys and frames.
using System;
using UnityEngine;

/// <summary>
/// Holds the controller and both cars in static fields so the status line and the tests can reach
/// them; every Build refills them, so after a reload they point at the new level's objects.
/// </summary>
public static class Program
{
	/// <summary>
	/// Points per lane: Lane spaces them 22.5 degrees apart, and the finish angle and the rival's
	/// start index both derive from this count.
	/// </summary>
	public const int Waypoints = 16;
	public static GameControllerScript game;
	public static AiCarFollowScript player, rival;

	public static void Main()
	{
		Launch();
		Console.WriteLine(Status());
		while (!Application.hasQuit)
		{
			// At end of input ReadLine gives null, which the check below turns into a quit; a
			// blank line splits to an empty array, whose word[0] throws IndexOutOfRangeException
			// and prints the help.
			string[] word = Console.ReadLine()?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word == null)
			{
				Application.Quit();
				break;
			}
			try
			{
				switch (word[0])
				{
					case "tap": Tap(float.Parse(word[1]), float.Parse(word[2])); break;
					case "wait": PlayerLoop.Run(float.Parse(word[1])); break;
					// Frame clears keysUp when it ends, so Escape counts as released in this one
					// frame only.
					case "back": Input.keysUp.Add(KeyCode.Escape); PlayerLoop.Frame(); break;
					case "pause": PlayerLoop.Broadcast("OnApplicationPause", true); break;
					case "resume": PlayerLoop.Broadcast("OnApplicationPause", false); break;
					case "policy": game.Policy(); break;
					default: throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("commands: tap X Y, wait S, back, pause, resume, policy");
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// LoadLevel only queues the index, so the Frame that follows builds the scene at its start and
	/// gives every new behaviour its Start before the first status line.
	/// </summary>
	public static void Launch()
	{
		Application.levels[0] = Build;
		Application.LoadLevel(0);
		PlayerLoop.Frame();
	}

	// A finger lifts at pixel (x, y), origin bottom left.
	public static void Tap(float x, float y)
	{
		// Frame empties Input.touches when it ends, so each tap is seen in exactly one frame.
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } };
		PlayerLoop.Frame();
	}

	public static string Status() => $"{Time.timeSinceLevelLoad:F2}s  score \"{game.score.text}\"  best \"{game.highScore.text}\"  AI_1 {player.transform.position}  Enemy {rival.transform.position}";

	// The camera looks down: world (x, z) shows at pixel (480 + 50x, 270 + 50z).
	public static void Build()
	{
		new GameObject("gameServices").AddComponent<gameServicesInitializer>();
		new GameObject("ChartBoost").AddComponent<InitializeChartBoost>();
		GameObject camera = new GameObject("Main Camera");
		// A half-height of 5.4 spans 10.8 units over 540 pixels, 0.02 units per pixel; looking
		// down from y 10, screen up becomes world +z.
		camera.AddComponent<Camera>().orthographicSize = 5.4f;
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.LookRotation(Vector3.down);
		Transform[] inner = Lane(3), outer = Lane(3.3f);

		// The finish lies across both lanes, between the last waypoint and the first.
		float finish = -MathF.PI / Waypoints;
		// Centred at radius 3.15, midway between the lanes of 3 and 3.3, at about (-0.61, 0,
		// 3.09); being 0.8 deep in z, it reaches both lanes where they run almost along x.
		GameObject controller = Box("GameController", "Untagged", new Vector3(3.15f * MathF.Sin(finish), 0, 3.15f * MathF.Cos(finish)), new Vector3(0.2f, 0.5f, 0.8f));
		// As a trigger it makes Contacts send OnTriggerEnter rather than OnCollisionEnter when a
		// car, which has a Rigidbody, drives in.
		controller.GetComponent<Collider>().isTrigger = true;
		controller.AddComponent<AudioSource>();
		game = controller.AddComponent<GameControllerScript>();
		game.tapToStart = Label("tap to start");
		game.tapToStartShadow = Label("tap to start");
		game.highScore = Label("");
		game.highScoreShadow = Label("");
		game.score = Label("0");
		game.scoreShadow = Label("0");
		game.point = new AudioClip { name = "point" };
		GameObject googlePlus = new GameObject("Google+");
		// Screen fractions, not world units: 0.9 and 0.85 of 960 by 540 put the texture's corner
		// at pixel (864, 459), before pixelInset.
		googlePlus.transform.position = new Vector3(0.9f, 0.85f, 0);
		game.googlePlus = googlePlus.AddComponent<GUITexture>();

		// The player starts on inner waypoint 0 and faces 1, so it drives clockwise; the rival
		// starts on 15 and faces 14, so it drives the other way.
		player = Car("AI_1", true, inner, outer, 0, 1);
		rival = Car("Enemy", false, inner, outer, Waypoints - 1, Waypoints - 2);
		Box("backdrop", "Untagged", new Vector3(0, -1, 0), new Vector3(8, 0.2f, 8));
		// Worked tap: pixel (780, 320) is 300 and 50 pixels from the centre, so world (6, 1), this
		// box's centre; (780, 220), (180, 320) and (180, 220) reach the three boxes after it.
		game.playButton = Box("play", "PlayButton", new Vector3(6, 0, 1), new Vector3(2, 0.2f, 1));
		game.leadboardButton = Box("leaderboard", "Leadboard", new Vector3(6, 0, -1), new Vector3(2, 0.2f, 1));
		Box("more", "more", new Vector3(-6, 0, 1), new Vector3(2, 0.2f, 1));
		Box("rate", "rate", new Vector3(-6, 0, -1), new Vector3(2, 0.2f, 1));
	}

	// Waypoints named by index, clockwise from the top.
	static Transform[] Lane(float radius)
	{
		Transform[] lane = new Transform[Waypoints];
		for (int i = 0; i < Waypoints; i++)
		{
			// i = 4 gives π/2, the point (radius, 0, 0), right of the top point (0, 0, radius) on
			// screen, so the indices run clockwise.
			float angle = 2 * MathF.PI * i / Waypoints;
			lane[i] = new GameObject("" + i).transform;
			lane[i].position = new Vector3(radius * MathF.Sin(angle), 0, radius * MathF.Cos(angle));
		}
		return lane;
	}

	static GUIText Label(string text)
	{
		GUIText label = new GameObject("label").AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name) { tag = tag };
		box.transform.position = position;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	static AiCarFollowScript Car(string tag, bool isPlayer, Transform[] inner, Transform[] outer, int at, int facing)
	{
		GameObject car = Box(tag, tag, inner[at].position, new Vector3(0.2f, 0.2f, 0.2f));
		car.transform.LookAt(inner[facing]);
		// Contacts skips pairs where neither box has a Rigidbody, so this is what lets the car's
		// overlaps be reported.
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		AiCarFollowScript script = car.AddComponent<AiCarFollowScript>();
		script.isPlayer = isPlayer;
		script.target = inner;
		script.targetOuter = outer;
		script.laneChange = new AudioClip { name = "laneChange" };
		script.blast = new AudioClip { name = "blast" };
		script.particle = new GameObject("smoke");
		script.particle.SetActive(false);
		script.explode = new GameObject("explosion");
		script.explode.SetActive(false);
		return script;
	}
}
