// The player: loads the scenes, runs frames, feeds input from commands on stdin and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
	const float Dt = 1 / 30f;
	const string Help = @"usage: GameHost [--save <file>] [--seed <n>] [--quiet]   commands, one a line, on stdin:
  click <name or path>        press, release and click an active object (a path may be partial: UIHead/UIHeadGetter/btBack)
  hold <name or path> [s]     keep it pressed for s seconds (default 1), then release and click
  key <KeyCode>               press a key (Escape = the phone's back button)
  touch <x> <y>               tap the screen (pixels from the bottom left of 800x480)
  drag <x1> <y1> <x2> <y2> [frames]   swipe
  tilt <x> [<y> <z>]          tilt the phone (x 0.5 = full right)
  axis <name> <value>         set an input axis (Horizontal, Mouse X ...)
  type <name> <text>          set a text input, a slider (0..1) or a toggle (true/false)
  frames <n> | seconds <s>    let time pass
  screen                      print the shown screens with their labels, buttons, inputs, bars (health, ammo) and stars
  find <text>                 print the active objects whose name contains text, with place and facing
  quit";
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string save = "save.json";
		for (int i = 0; i < args.Length; i++)
		{
			string a = args[i];
			string next = i + 1 < args.Length ? args[i + 1] : null;
			if (a == "--save" && next != null) { save = next; i++; }
			else if (a == "--seed" && next != null) { UnityEngine.Random.seed = int.Parse(next, Inv); i++; }
			else if (a == "--quiet") Host.LogEnabled = false;
			else if (a == "--help" || a == "-h") { Console.WriteLine(Help); return 0; }
			else { Console.Error.WriteLine("unknown option " + a); return 2; }
		}
		Host.PlayerPrefsPath = Path.GetFullPath(save);
		Scenes.Names();
		Host.SceneBuilder = Scenes.Build;
		Host.LoadFirstScene(0);
		Frame();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Command(line)) break;
			if (Host.QuitRequested) { Console.WriteLine("(the game quit)"); break; }
		}
		return 0;
	}

	static void Frame(int n = 1)
	{
		for (int i = 0; i < n; i++) Host.RunFrame(Dt);
	}

	static float F(string s) { return float.Parse(s, Inv); }

	static bool Command(string line)
	{
		string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string cmd = p[0].ToLowerInvariant();
		string rest = line.Substring(p[0].Length).Trim();
		try
		{
			switch (cmd)
			{
			case "quit": case "exit": return false;
			case "help": Console.WriteLine(Help); break;
			case "click": Click(rest, 0); break;
			case "hold":
				string[] h = rest.Split(' ');
				float secs;
				bool timed = h.Length > 1 && float.TryParse(h[h.Length - 1], NumberStyles.Float, Inv, out secs);
				Click(timed ? rest.Substring(0, rest.LastIndexOf(' ')) : rest, timed ? F(h[h.Length - 1]) : 1f);
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Frame(2);
				break;
			case "frames": Frame(int.Parse(p[1], Inv)); break;
			case "seconds": Host.RunSeconds(F(p[1]), Dt); break;
			case "touch": Tap(new Vector2(F(p[1]), F(p[2]))); break;
			case "drag":
				Drag(new Vector2(F(p[1]), F(p[2])), new Vector2(F(p[3]), F(p[4])), p.Length > 5 ? int.Parse(p[5], Inv) : 10);
				break;
			case "tilt":
				Vector3 acc = new Vector3(F(p[1]), p.Length > 2 ? F(p[2]) : 0f, p.Length > 3 ? F(p[3]) : -1f);
				Host.SetAcceleration(acc);
				// Off Android the game steers with the Horizontal axis; give it the tilt's steering.
				Host.SetAxis("Horizontal", Mathf.Clamp(acc.x / 0.5f, -1f, 1f));
				Frame();
				break;
			case "axis": Host.SetAxis(p[1], F(p[2])); Frame(); break;
			case "type": TypeText(rest); break;
			case "screen": Screen(); Frame(); break;
			case "find":
				foreach (Transform t in ActiveObjects().Where(t => t.name.IndexOf(rest, StringComparison.OrdinalIgnoreCase) >= 0))
					Console.WriteLine("  " + PathOf(t) + " at " + t.position + " facing " + t.eulerAngles);
				Frame();
				break;
			default: Console.WriteLine("unknown command: " + cmd); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
		return true;
	}

	// ---- finding objects ----

	static IEnumerable<Transform> Roots()
	{
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null);
	}

	static IEnumerable<Transform> Walk(Transform t)
	{
		yield return t;
		for (int i = 0; i < t.childCount; i++)
			foreach (Transform c in Walk(t.GetChild(i))) yield return c;
	}

	static IEnumerable<Transform> ActiveObjects()
	{
		return Roots().SelectMany(Walk).Where(t => t.gameObject.activeInHierarchy);
	}

	static string PathOf(Transform t)
	{
		string s = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) s = p.name + "/" + s;
		return s;
	}

	static bool Clickable(GameObject go)
	{
		return go.GetComponent<Collider>() != null || go.GetComponent<UIButton>() != null
			|| go.GetComponent<UIEventListener>() != null || Comp(go, "MyButton") != null;
	}

	static Component Comp(GameObject go, string typeName)
	{
		Type t = Scenes.FindType(typeName);
		return t == null ? null : go.GetComponent(t);
	}

	static GameObject Find(string what)
	{
		what = what.Trim('/');
		List<Transform> hits = ActiveObjects().Where(t => t.name == what || PathOf(t).EndsWith("/" + what) || PathOf(t) == what).ToList();
		if (hits.Count == 0) return null;
		if (hits.Count > 1)
		{
			List<Transform> better = hits.Where(t => Clickable(t.gameObject) && OnScreen(t)).ToList();
			if (better.Count == 0) better = hits.Where(t => Clickable(t.gameObject)).ToList();
			if (better.Count > 0) hits = better;
		}
		if (hits.Count > 1)
		{
			// The one on the screen shown last (top of the switcher) wins, else the last made.
			Transform top = CurrentScreenRoot();
			List<Transform> onTop = top == null ? new List<Transform>() : hits.Where(t => t.IsChildOf(top)).ToList();
			Transform pick = onTop.Count > 0 ? onTop[onTop.Count - 1] : hits[hits.Count - 1];
			Console.WriteLine("  (" + hits.Count + " objects named " + what + "; using " + PathOf(pick) + ")");
			return pick.gameObject;
		}
		return hits[0].gameObject;
	}

	// NGUI clips what lies outside the 1280x720 screen (chapter pages, slid-out panels); so does this.
	static bool OnScreen(Transform t)
	{
		Transform content = t;
		while (content.parent != null && content.parent.name != "Anchor") content = content.parent;
		Vector3 p = content.InverseTransformPoint(t.position);
		return Mathf.Abs(p.x) < 660 && Mathf.Abs(p.y) < 380;
	}

	static Transform CurrentScreenRoot()
	{
		Type sw = Scenes.FindType("UISwitcher");
		if (sw == null) return null;
		Component s = Object.FindObjectOfType(sw) as Component;
		MethodInfo m = sw.GetMethod("getCurrentUI");
		if (s == null || m == null) return null;
		object[] a = m.GetParameters().Length == 1 ? new object[] { true } : new object[0];
		Component ui = m.Invoke(s, a) as Component;
		return ui == null ? null : ui.transform;
	}

	// ---- input ----

	// A press held for the given seconds (0: a plain click), then the release and the click.
	static void Click(string what, float seconds)
	{
		GameObject go = Find(what);
		if (go == null) { Console.WriteLine("  no active object " + what); Frame(); return; }
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
		{
			Console.WriteLine("  " + go.name + " does not take input now (collider off)");
			Frame();
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (seconds > 0) Host.RunSeconds(seconds, Dt);
		if (go == null || !go.activeInHierarchy) { Frame(); return; }
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frame();
	}

	static Touch MakeTouch(Vector2 pos, Vector2 delta, TouchPhase phase)
	{
		Touch t = new Touch();
		t.fingerId = 0;
		t.position = pos;
		t.deltaPosition = delta;
		t.phase = phase;
		return t;
	}

	static void Tap(Vector2 pos)
	{
		Host.SetTouches(MakeTouch(pos, Vector2.zero, TouchPhase.Began));
		Host.SetMouse(pos, true);
		Frame();
		Host.SetTouches(MakeTouch(pos, Vector2.zero, TouchPhase.Ended));
		Host.SetMouse(pos, false);
		Frame();
		Host.SetTouches();
		Frame();
	}

	static void Drag(Vector2 a, Vector2 b, int frames)
	{
		frames = Math.Max(1, frames);
		Host.SetTouches(MakeTouch(a, Vector2.zero, TouchPhase.Began));
		Host.SetMouse(a, true);
		Frame();
		Vector2 last = a;
		for (int i = 1; i <= frames; i++)
		{
			Vector2 pos = Vector2.Lerp(a, b, (float)i / frames);
			Vector2 d = pos - last;
			Host.SetTouches(MakeTouch(pos, d, TouchPhase.Moved));
			Host.SetMouse(pos, true);
			// Unity's mouse axes are the pointer's movement times a 0.1 sensitivity.
			Host.SetAxis("Mouse X", d.x * 0.1f);
			Host.SetAxis("Mouse Y", d.y * 0.1f);
			Frame();
			last = pos;
		}
		Host.SetAxis("Mouse X", 0f);
		Host.SetAxis("Mouse Y", 0f);
		Host.SetTouches(MakeTouch(b, Vector2.zero, TouchPhase.Ended));
		Host.SetMouse(b, false);
		Frame();
		Host.SetTouches();
		Frame();
	}

	static void TypeText(string rest)
	{
		int sp = rest.IndexOf(' ');
		string what = sp < 0 ? rest : rest.Substring(0, sp);
		string text = sp < 0 ? "" : rest.Substring(sp + 1);
		GameObject go = Find(what);
		UIInput input = go == null ? null : go.GetComponent<UIInput>();
		UIProgressBar slider = go == null ? null : go.GetComponent<UIProgressBar>();
		UIToggle toggle = go == null ? null : go.GetComponent<UIToggle>();
		if (input != null) input.value = text;
		else if (slider != null) slider.value = F(text);
		else if (toggle != null) toggle.value = bool.Parse(text);
		else Console.WriteLine("  no active input, slider or toggle " + what);
		Frame();
	}

	// ---- the screen ----

	static readonly Regex StarName = new Regex(@"star\d+$", RegexOptions.IgnoreCase);
	static readonly Regex Markup = new Regex(@"\[([0-9a-fA-F]{6}|-|/?[bisu]|/?sub|/?sup|/?url[^\]]*)\]");

	static MonoBehaviour ScreenContent(MonoBehaviour ui)
	{
		MethodInfo m = ui.GetType().GetMethod("internalGetUIGetter", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return m == null ? null : m.Invoke(ui, null) as MonoBehaviour;
	}

	static void Screen()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " (" + Application.loadedLevelName + "), t=" + Time.time.ToString("0.0", Inv) + "s" + (Time.timeScale == 0 ? ", paused" : ""));
		Type uiBase = Scenes.FindType("UIBase");
		// Each shown screen owns the subtree of its content (its getter); whatever else shows is
		// grouped under the nearest object carrying one of the game's own scripts.
		var owner = new Dictionary<Transform, string>();
		var groups = new List<KeyValuePair<string, Transform>>();
		List<Transform> active = ActiveObjects().ToList();
		foreach (Transform t in active)
		{
			if (uiBase == null) break;
			foreach (Component c in t.GetComponents(uiBase))
			{
				MonoBehaviour content = ScreenContent((MonoBehaviour)c);
				if (content != null && content.gameObject.activeInHierarchy && !owner.ContainsKey(content.transform))
				{
					owner[content.transform] = t.name;
					groups.Add(new KeyValuePair<string, Transform>(t.name, content.transform));
				}
			}
		}
		var labels = new Dictionary<string, List<string>>();
		var buttons = new Dictionary<string, List<string>>();
		var inputs = new Dictionary<string, List<string>>();
		var bars = new Dictionary<string, List<string>>();
		var stars = new Dictionary<string, List<string>>();
		var names = active.GroupBy(t => t.name).ToDictionary(g => g.Key, g => g.Count());
		foreach (Transform t in active)
		{
			UILabel label = t.GetComponent<UILabel>();
			bool isLabel = label != null && label.enabled && !string.IsNullOrEmpty(label.text);
			bool isButton = t.GetComponent<UIButton>() != null || Comp(t.gameObject, "MyButton") != null
				|| (t.GetComponent<Collider>() != null && t.GetComponent<UIEventListener>() != null);
			string input = Input(t);
			// a filled sprite is a bar (health, ammo): its fill shows as a share
			UISprite bar = t.GetComponent<UISprite>();
			bool isBar = bar != null && bar.type == UIBasicSprite.Type.Filled && bar.isVisible;
			// a star (mission, task, result or level star) shows with the sprite it has
			bool isStar = bar != null && bar.isVisible && StarName.IsMatch(t.name);
			if ((!isLabel && !isButton && !isBar && !isStar && input == null) || !OnScreen(t)) continue;
			string group = GroupOf(t, owner);
			if (!labels.ContainsKey(group))
			{
				labels[group] = new List<string>();
				buttons[group] = new List<string>();
				inputs[group] = new List<string>();
				bars[group] = new List<string>();
				stars[group] = new List<string>();
				if (!groups.Any(g => g.Key == group)) groups.Add(new KeyValuePair<string, Transform>(group, null));
			}
			if (input != null) inputs[group].Add(input);
			if (isStar) stars[group].Add(t.name + "=" + bar.spriteName);
			if (isBar) bars[group].Add(t.name + "=" + bar.fillAmount.ToString("0.00", Inv));
			if (isLabel) labels[group].Add("\"" + Markup.Replace(label.text, "").Replace("\n", "\\n") + "\"");
			if (isButton)
			{
				string n = names[t.name] > 1 && t.parent != null ? t.parent.name + "/" + t.name : t.name;
				UIButton b = t.GetComponent<UIButton>();
				Collider col = t.GetComponent<Collider>();
				if ((b != null && !b.isEnabled) || (col != null && !col.enabled)) n += " (disabled)";
				buttons[group].Add(n);
			}
		}
		foreach (var g in groups)
		{
			Console.WriteLine("[" + g.Key + "]");
			List<string> l, b;
			if (labels.TryGetValue(g.Key, out l) && l.Count > 0) Console.WriteLine("  labels: " + string.Join(" ", l));
			if (buttons.TryGetValue(g.Key, out b) && b.Count > 0) Console.WriteLine("  buttons: " + string.Join(", ", b));
			if (inputs.TryGetValue(g.Key, out b) && b.Count > 0) Console.WriteLine("  inputs: " + string.Join(", ", b));
			if (bars.TryGetValue(g.Key, out b) && b.Count > 0) Console.WriteLine("  bars: " + string.Join(", ", b));
			if (stars.TryGetValue(g.Key, out b) && b.Count > 0) Console.WriteLine("  stars: " + string.Join(", ", b));
		}
	}

	// What `type` can set: text inputs, sliders and toggles, with their values.
	static string Input(Transform t)
	{
		UIInput input = t.GetComponent<UIInput>();
		if (input != null) return t.name + "=\"" + input.value + "\"";
		UISlider slider = t.GetComponent<UISlider>();
		if (slider != null) return t.name + "=" + slider.value.ToString("0.00", Inv);
		UIToggle toggle = t.GetComponent<UIToggle>();
		return toggle == null ? null : t.name + "=" + (toggle.value ? "on" : "off");
	}

	static string GroupOf(Transform t, Dictionary<Transform, string> owner)
	{
		for (Transform p = t; p != null; p = p.parent)
			if (owner.ContainsKey(p)) return owner[p];
		for (Transform p = t; p != null; p = p.parent)
			foreach (MonoBehaviour mb in p.GetComponents<MonoBehaviour>())
				if (mb != null && mb.GetType().Assembly.GetName().Name == "Game") return p.name;
		for (Transform p = t; p.parent != null; p = p.parent)
			if (p.parent.name == "Anchor") return p.name;
		return t.root.name;
	}
}
