// The engine's part: builds the scene that Unity would load, runs its frames, turns typed commands into clicks
// and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Open only queues the load and runs one frame; that frame calls Build, whose camera wakes
// ManagerItem, which fills Matrix.Grid before anything here reads it.
GameScene.Open ();
Matrix.showMT ();
Console.WriteLine (GameScene.Status ());
for (string line; (line = Console.ReadLine ()) != null;) {
	try {
		// Empty entries are dropped, so extra spaces are harmless; a blank line gives an empty
		// array that fails on words[0] with IndexOutOfRangeException.
		GameScene.Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
	} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
		// Reached for a blank line, a missing argument, a number that doesn't parse, or an unknown
		// command, which Run turns into a FormatException.
		Console.WriteLine ("commands: click ROW COL, wait SECONDS, show, hint, pause, next, replay");
	}
	Console.WriteLine (GameScene.Status ());
}

public static class GameScene
{
	/// <summary>
	/// One simulated frame lasts this long; Wait turns seconds into a count of such frames.
	/// </summary>
	public const float frame = 1 / 60f;
	/// <summary>
	/// Build sets these on every load of the scene, so after replay or next they refer to the newly
	/// built objects.
	/// </summary>
	public static ManagerItem manager;
	public static ControlClick control;
	public static ButtonScript buttons;
	public static Text[] labels;
	public static Image bar;

	/// <summary>
	/// Loads the scene, as Unity does at the start, and runs its first frame.
	/// </summary>
	public static void Open ()
	{
		// Registers Build as the Game scene, so onClickReload's LoadScene of the active scene
		// rebuilds it through Build.
		SceneManager.scenes ["Game"] = Build;
		SceneManager.LoadScene ("Game");
		// LoadScene only marks the scene pending; this frame builds it, then runs every Start and
		// then every Update.
		Engine.Frame (frame);
	}

	public static void Build ()
	{
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		// Inactive while its fields are set: Unity sets them before Awake.
		camera.SetActive (false);
		camera.AddComponent<Camera> ();
		manager = camera.AddComponent<ManagerItem> ();
		// Filled while the camera is inactive, because ManagerItem's Awake already sets each
		// tile's sprite from this array by id.
		manager.listSprite = new Sprite[Matrix.maxImage];
		for (int id = 0; id < Matrix.maxImage; id++)
			manager.listSprite [id] = new Sprite { name = "item" + id };
		camera.AddComponent<Matrix> ();
		camera.SetActive (true);

		// This object is active when the component is added, so it wakes at once; the fields below
		// are still set in the same frame, before any Start runs.
		control = new GameObject ("ControlClick").AddComponent<ControlClick> ();
		control.lineMat = new Material ();
		control.lineRd1 = Add<LineRenderer> ("Line1");
		control.lineRd2 = Add<LineRenderer> ("Line2");
		control.lineRd3 = Add<LineRenderer> ("Line3");
		control.border1 = new GameObject ("Border1");
		control.border2 = new GameObject ("Border2");
		control.removeBorder ();
		control.soundClick = Add<AudioSource> ("SoundClick");
		control.soundFusion = Add<AudioSource> ("SoundFusion");
		control.soundWin = Add<AudioSource> ("SoundWin");
		control.soundLose = Add<AudioSource> ("SoundLose");
		control.soundSwap = Add<AudioSource> ("SoundSwap");
		control.soundWrong = Add<AudioSource> ("SoundWrong");
		control.UIVictory = Panel ("UIVictory");
		control.UITimeOut = Panel ("UITimeOut");

		buttons = new GameObject ("Buttons").AddComponent<ButtonScript> ();
		bar = new GameObject ("TimeBar").AddComponent<Image> ();
		bar.gameObject.AddComponent<ProgressBar> ();
		labels = new Text[4];
		foreach (TextScript.State state in Enum.GetValues<TextScript.State> ()) {
			labels [(int)state] = new GameObject (state + "Label").AddComponent<Text> ();
			labels [(int)state].gameObject.AddComponent<TextScript> ().state = state;
		}
	}

	static GameObject Add<T> (string name) where T : Component, new ()
	{
		return new GameObject (name).AddComponent<T> ().gameObject;
	}

	/// <summary>
	/// Shown reads the panel's first child, which starts inactive, so both panels start hidden
	/// until that child is activated.
	/// </summary>
	static GameObject Panel (string name)
	{
		GameObject panel = new GameObject (name);
		GameObject child = new GameObject (name + "Button");
		child.SetActive (false);
		child.transform.SetParent (panel.transform);
		return panel;
	}

	public static void Run (string[] words)
	{
		switch (words [0]) {
		case "click":
			Click (int.Parse (words [1]), int.Parse (words [2]));
			break;
		case "wait":
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Matrix.showMT ();
			break;
		case "hint":
			Press (true, buttons.onClickHint);
			break;
		case "pause":
			Press (true, buttons.onClickPause);
			break;
		case "next":
			Press (Shown (control.UIVictory), buttons.onClickReload);
			break;
		case "replay":
			Press (Shown (control.UITimeOut), buttons.onClickReload);
			break;
		default:
			throw new FormatException ();
		}
	}

	/// <summary>
	/// The mouse on the cell's centre and Fire1 down for one frame.
	/// </summary>
	public static void Click (int row, int col)
	{
		// Cell (0,0) is world (-7.5, 2.5); with the camera at (0,0,-10), 72 pixels a unit and a
		// 1280x720 screen, that is pixel (100, 540).
		Input.mousePosition = Camera.main.WorldToScreenPoint (new Vector3 (Config.xStart + col * Config.itemWidth, Config.yStart - row * Config.itemHeight, 0));
		Input.PressButton ("Fire1");
		Engine.Frame (frame);
	}

	/// <summary>
	/// A button on the screen is pressed before one frame; one on a hidden panel can't be.
	/// </summary>
	static void Press (bool shown, Action button)
	{
		if (shown)
			button ();
		else
			Console.WriteLine ("that button is not on the screen");
		// The frame runs even when the button isn't shown, so the clock still moves on by one
		// frame.
		Engine.Frame (frame);
	}

	public static void Wait (float seconds)
	{
		// Rounds to whole frames: 0.2 s gives 12 frames and 179.9 s gives 10794; anything under
		// half a frame gives none.
		for (int n = (int)Math.Round (seconds / frame); n > 0; n--)
			Engine.Frame (frame);
	}

	public static bool Shown (GameObject panel)
	{
		foreach (Transform child in panel.transform)
			return child.gameObject.activeSelf;
		return false;
	}

	public static string Status ()
	{
		string status = string.Format (CultureInfo.InvariantCulture, "time {0} | {1} | score {2} | hint {3} | bar {4:0.00} | victory {5} | time-out {6}",
			labels [0].text, labels [1].text, labels [2].text, labels [3].text, bar.fillAmount, Shown (control.UIVictory) ? "shown" : "hidden", Shown (control.UITimeOut) ? "shown" : "hidden");
		foreach (GameObject line in new[] { control.lineRd1, control.lineRd2, control.lineRd3 }) {
			LineRenderer renderer = line.GetComponent<LineRenderer> ();
			Vector3 from = renderer.GetPosition (0), to = renderer.GetPosition (1);
			// A line whose ends are both still at the origin counts as not drawn and is left out.
			if (!from.Equals (Vector3.zero) || !to.Equals (Vector3.zero))
				status += string.Format (CultureInfo.InvariantCulture, " | line ({0},{1})-({2},{3})", from.x, from.y, to.x, to.y);
		}
		Vector3 mark1 = control.border1.transform.position, mark2 = control.border2.transform.position;
		// A border at y -10 counts as not placed; otherwise its position is printed as a row and a
		// column, which may be fractional.
		if (mark1.y != -10 || mark2.y != -10)
			status += string.Format (CultureInfo.InvariantCulture, " | marked ({0},{1}) ({2},{3})", Row (mark1), Column (mark1), Row (mark2), Column (mark2));
		return status;
	}

	/// <summary>
	/// Inverse of the mapping that Click and ManagerItem use: y 2.5 is row 0, and y -0.5 is row 3.
	/// </summary>
	public static float Row (Vector3 position) => (Config.yStart - position.y) / Config.itemHeight;
	public static float Column (Vector3 position) => (position.x - Config.xStart) / Config.itemWidth;
}
