// does the engine's part for the scripts in src/: builds the scenes in code, runs the frames,
// hands on typed input and trigger events, and prints what the screen would show
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Engine
{
	/// <summary>
	/// Name of the loaded scene, set by Build; Run and Status use it to look up "Walker" in Menu or
	/// "Player" otherwise.
	/// </summary>
	static string scene;

	static void Main(string[] args)
	{
		// Load throws for any name other than NewSteve or Menu, which ends the program before any
		// input is read.
		Load(args.Length > 0 ? args[0] : "NewSteve");
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}

	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
	{
		// The GameObject constructor adds the object to SceneManager.objects, so every Make joins
		// the scene being built.
		var made = new GameObject(name) { tag = tag };
		// SetParent only appends to the parent's child list, so Char_anim is child 0 of the walker
		// and Bite is child 0 of each food, as Status expects.
		if (parent != null)
			made.transform.SetParent(parent.transform);
		return made;
	}

	// builds the scene, then calls Start on its scripts before their first frame
	public static void Load(string name)
	{
		// Checked before Build so a bad name leaves the current scene in place.
		if (name != "NewSteve" && name != "Menu")
			throw new ArgumentException("no scene named " + name);
		Build(name);
		// SendMessage reaches only MonoBehaviour components and skips those without a Start
		// method.
		foreach (var o in SceneManager.objects.FindAll(o => o.activeSelf))
			o.SendMessage("Start");
	}

	static void Build(string name)
	{
		// Without clearing sceneToLoad, a request already handled by Frame would reload the scene
		// again on every later frame.
		SceneManager.objects.Clear();
		SceneManager.sceneToLoad = null;
		scene = name;
		var walker = Make(name == "Menu" ? "Walker" : "Player");
		var charAnim = Make("Char_anim", parent: walker).AddComponent<Animator>();
		Make("Obstacle", "Obstacle").AddComponent<Collider>();
		if (name == "Menu")
		{
			walker.AddComponent<MenuMovement>().charAnim = charAnim;
			var countdown = Make("Countdown");
			var timer = countdown.AddComponent<Timer>();
			// One 0.02 s frame brings this to 14.98, shown as ":14.98".
			timer.countdownTimer = 15;
			timer.timerText = countdown.AddComponent<Text>();
			timer.tenSec = Make("tenSec", parent: countdown);
			timer.fiveSec = Make("fiveSec", parent: countdown);
			// Inactive objects are skipped by Find, FindGameObjectsWithTag and the frame loop.
			timer.tenSec.SetActive(false);
			timer.fiveSec.SetActive(false);
			return;
		}
		walker.AddComponent<PlayerMovement>().charAnim = charAnim;
		walker.AddComponent<AudioSource>();
		Make("Timer").AddComponent<Text>();
		Make("Scrumptious").AddComponent<Text>();
		// Ten foods, Food0 to Food9; Status lists a food only while its Bite child is active.
		for (int i = 0; i < 10; i++)
		{
			var food = Make("Food" + i, "Food");
			food.AddComponent<Collider>();
			Make("Bite", parent: food);
		}
		var light = Make("Light");
		light.AddComponent<Light>();
		light.AddComponent<Pulse>();
	}

	// one frame: FixedUpdate and Update, then the scene asked for
	static void Frame()
	{
		Time.deltaTime = 0.02f;
		// The list is taken once, so objects made during the frame get no calls until the next
		// frame, and objects switched off during FixedUpdate still get this frame's Update.
		var active = SceneManager.objects.FindAll(o => o.activeSelf);
		foreach (var o in active)
			o.SendMessage("FixedUpdate");
		foreach (var o in active)
			o.SendMessage("Update");
		// Buttons last one frame: GetButtonDown is true only during the frame after the press.
		Input.buttonsDown.Clear();
		// A scene change waits until every script has run this frame; Load then rebuilds the scene
		// and calls Start.
		if (SceneManager.sceneToLoad != null)
			Load(SceneManager.sceneToLoad);
	}

	// takes one typed line and returns the status line
	public static string Run(string line)
	{
		// Empty entries are dropped, so "1  1" parses as two words, and an empty line falls
		// through to the help text.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var walker = GameObject.Find(scene == "Menu" ? "Walker" : "Player");
		int frames = 1;
		// A tag with no active object falls through to the help text; "enter" and "eat" run no
		// frame, so the status shows their effect at once.
		if (words.Length == 2 && words[0] == "enter" && GameObject.FindGameObjectsWithTag(words[1]).Length > 0)
			walker.SendMessage("OnTriggerEnter", GameObject.FindGameObjectsWithTag(words[1])[0].GetComponent<Collider>());
		else if (words.Length == 2 && words[0] == "eat" && int.TryParse(words[1], out int food))
			walker.SendMessage("PickUpFood", food);
		else if (words.Length == 1 && words[0] == "restart")
		{
			Input.buttonsDown.Add("Restart");
			Frame();
		}
		else if ((words.Length == 2 || words.Length == 3) && float.TryParse(words[0], out float left) && float.TryParse(words[1], out float right)
			&& (words.Length == 2 || int.TryParse(words[2], out frames)))
		{
			// The axes stay set after this command, so later enter, eat or restart frames still
			// read these legs. For example, "1 1 149" holds both legs at 1 for 149 frames, which
			// is 2.98 s.
			Input.axes["LeftLeg"] = left;
			Input.axes["RightLeg"] = right;
			for (int i = 0; i < frames; i++)
				Frame();
		}
		else
			return "commands: L R [N] (leg axes -1 to 1, held N frames), restart, enter TAG, eat N";
		return Status();
	}

	/// <summary>
	/// Up to five decimals with trailing zeros dropped: 0.03125 prints "0.03125" and 357 prints
	/// "357".
	/// </summary>
	static string F(float value) => value.ToString("0.#####");

	static string Status()
	{
		var walker = GameObject.Find(scene == "Menu" ? "Walker" : "Player");
		// Read through dynamic, so the walker's first script must have angle, speed, started and
		// isDead, or the read throws at run time.
		dynamic script = walker.GetComponent<MonoBehaviour>();
		// Triggers are printed once each and then cleared, so each status shows only the triggers
		// set since the previous one.
		var triggers = walker.transform.FindChild("Char_anim").GetComponent<Animator>().triggers;
		string status = $"x {F(walker.transform.position.x)} z {F(walker.transform.position.z)} angle {F(script.angle)} speed {F(script.speed)}"
			+ $" started {script.started} dead {script.isDead} | {string.Join(" ", triggers.Distinct())} | ";
		triggers.Clear();
		if (scene == "Menu")
		{
			var timer = GameObject.Find("Countdown").GetComponent<Timer>();
			return status + $"countdown \"{timer.timerText.text}\" tenSec {timer.tenSec.activeSelf} fiveSec {timer.fiveSec.activeSelf}";
		}
		var foods = GameObject.FindGameObjectsWithTag("Food").Where(f => f.transform.GetChild(0).gameObject.activeSelf).Select(f => f.name);
		var light = GameObject.Find("Light").GetComponent<Light>();
		return status + $"Timer \"{GameObject.Find("Timer").GetComponent<Text>().text}\" Scrumptious \"{GameObject.Find("Scrumptious").GetComponent<Text>().text}\""
			+ $" | foods {string.Join(",", foods)} | sound {walker.GetComponent<AudioSource>().isPlaying} | light {F(light.range)} {F(light.intensity)}";
	}
}
