// Does the engine's part for the typed commands: presses wired buttons, touches the screen, runs
// frames, and prints what the screen shows that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each command follows the same cycle: drive the engine, let frames run, then diff the screen
/// against the last snapshot.
/// </summary>
public class Session
{
	/// <summary>
	/// Collects engine log lines, animal state changes and Session's own messages until Flush
	/// returns them.
	/// </summary>
	readonly List<string> output = new List<string>();
	/// <summary>
	/// The last snapshot from Look, keyed by object path and suffixed keys. Flush compares against
	/// it.
	/// </summary>
	Dictionary<string, string> shown = new Dictionary<string, string>();

	/// <summary>Registers the scenes, loads scene 0 and returns what it shows.</summary>
	public string Begin()
	{
		// Resets the engine before scenes are registered.
		Engine.Reset();
		Scenes.Register();
		// Hooks are attached before scene 0 loads, so its first log lines and state changes are
		// caught.
		Engine.Log += line => output.Add(line);
		// Only animators whose root carries AnimalAI are reported, so gun state changes are never
		// printed.
		Engine.StateEntered += (anim, state) => { if (anim.transform.root.GetComponent<AnimalAI>()) output.Add(anim.transform.root.name + " enters " + state); };
		Engine.LoadNow(0);
		return Flush();
	}

	public bool Over { get { return Engine.quit; } }

	/// <summary>Carries out one typed command and returns the lines it printed.</summary>
	public string Execute(string line)
	{
		// Commands are "quit", "wait s", "drag dx dy", "slide x y" and "Type.Method [arg]".
		// Repeated spaces are ignored.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		if (words[0] == "quit") Engine.quit = true;
		else if (words[0] == "wait" && words.Length == 2) Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "drag" && words.Length == 3) Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		else if (words[0] == "slide" && words.Length == 3) Slide(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		else if (words[0].Contains('.')) { Press(words[0], words.Length > 1 ? words[1] : null); Engine.Step(); }
		else output.Add("unknown command: " + line);
		// A scene that just loaded is first seen once its Start calls have run.
		if (output.Any(l => l.StartsWith("scene ")) && !Engine.quit) Engine.Step();
		// Returns only the lines produced since the last call, followed by the screen differences.
		return Flush();
	}

	/// <summary>
	/// "ChallengesScript.ChangeChallenge 3" splits into type "ChallengesScript" and method
	/// "ChangeChallenge". A wire matches if its fixed argument is empty or equals the typed one.
	/// </summary>
	void Press(string command, string arg)
	{
		string[] parts = command.Split('.');
		List<Wire> wires = Engine.Objects.Select(o => o.GetComponent<Wire>())
			.Where(w => w && w.target && w.target.GetType().Name == parts[0] && w.method == parts[1] && (w.arg == null || w.arg == arg)).ToList();
		if (wires.Count == 0) { output.Add("no button for " + command + (arg == null ? "" : " " + arg)); return; }
		// Several wires can match, such as the MainMenu buttons on three hunt menus. The first one
		// whose button is usable is pressed.
		Wire wire = wires.FirstOrDefault(Usable);
		if (wire == null) { output.Add("refused: " + command + (arg == null ? "" : " " + arg)); return; }
		MethodInfo mi = wire.target.GetType().GetMethod(parts[1]);
		ParameterInfo[] ps = mi.GetParameters();
		// A fixed argument takes priority over the typed one; when both are present, the filter
		// has already required them to be equal.
		string given = wire.arg ?? arg;
		if (ps.Length == 1 && given == null) { output.Add(command + " takes an argument"); return; }
		// Converts the string to the parameter's type, for example "-1" to an int.
		object[] args = ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(given, ps[0].ParameterType, CultureInfo.InvariantCulture) };
		Engine.Call(wire.target, parts[1], args);
	}

	/// <summary>A button can be pressed when it is shown, interactable, and no canvas group above it blocks it.</summary>
	static bool Usable(Wire w)
	{
		// Checks the button's own interactable flag and visibility, then every CanvasGroup from
		// the button up to the root.
		Button b = w.GetComponent<Button>();
		if (!Visible(w.gameObject) || (b && !b.interactable)) return false;
		for (Transform t = w.transform; t != null; t = t.parent)
			if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable) return false;
		return true;
	}

	static bool Visible(GameObject go)
	{
		// A direct menu hides its contents only by being inactive. An animated menu also hides
		// them while its Animator's "On" bool is false.
		if (!go.activeInHierarchy) return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<Menu>() is Menu m && !m.direct && t.GetComponent<Animator>() is Animator a && !a.GetBool("On")) return false;
		return true;
	}

	/// <summary>
	/// One drag takes three frames: Began at the screen centre, Moved by (dx, dy) with that delta,
	/// and Ended there. The touches are then cleared so later frames see no finger.
	/// </summary>
	void Drag(float dx, float dy)
	{
		var centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.touches = new[] { new Touch { fingerId = 1, position = centre, phase = TouchPhase.Began } };
		Engine.Step();
		Input.touches = new[] { new Touch { fingerId = 1, position = centre + new Vector2(dx, dy), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved } };
		Engine.Step();
		Input.touches = new[] { new Touch { fingerId = 1, position = centre + new Vector2(dx, dy), phase = TouchPhase.Ended } };
		Engine.Step();
		Input.touches = new Touch[0];
	}

	void Slide(float x, float y)
	{
		// The first visible zoom slider gets a pointer-down at the given screen point. A frame
		// runs even when the command is refused.
		ZoomSlider slider = Engine.Objects.Select(o => o.GetComponent<ZoomSlider>()).FirstOrDefault(s => s && Visible(s.gameObject));
		if (slider == null) output.Add("refused: no zoom slider shown");
		else slider.OnPointerDown(new PointerEventData { position = new Vector2(x, y) });
		Engine.Step();
	}

	static string Path(Transform t)
	{
		// Leaves out the root's name. "Canvas/GameplayMenu/Shoot" becomes "GameplayMenu/Shoot",
		// and a root object's path is just its own name.
		string p = t.name;
		for (t = t.parent; t != null && t.parent != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	/// <summary>What the screen shows now, item by item.</summary>
	static Dictionary<string, string> Look()
	{
		var items = new Dictionary<string, string>();
		foreach (GameObject go in Engine.Objects)
		{
			// Only UI objects and cameras are considered.
			if (!(go.transform is RectTransform) && !go.GetComponent<Camera>()) continue;
			string path = Path(go.transform);
			Graphic g = go.GetComponent<Graphic>();
			if (!Visible(go) || (g && !g.enabled)) continue;
			// An empty value means the object is shown. The suffixed keys hold its text, fill,
			// disabled state or page.
			items[path] = "";
			if (go.GetComponent<Text>() is Text text && text.text != "") items[path + " text"] = text.text;
			// Formatted with "0.##", so a fill of 0.333 prints as 0.33.
			if (go.GetComponent<Image>() is Image img && img.type == Image.Type.Filled) items[path + " fill"] = img.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
			if (go.GetComponent<Button>() is Button b && !b.interactable) items[path + " button"] = "not interactable";
			if (go.GetComponent<ScrollSnapRect>() && go.transform.childCount > 0)
				items[path + " page"] = ((int)Math.Round(-((RectTransform)go.transform.GetChild(0)).anchoredPosition.x / ((RectTransform)go.transform).rect.width)).ToString();
		}
		Camera cam = Camera.main;
		if (cam)
		{
			items["view"] = "field of view " + cam.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture);
			// A ray along the main camera's forward axis reports the root and tag of the collider
			// it hits, for example "Bear Head", or "nothing".
			items["aim"] = Physics.Raycast(cam.transform.position, cam.transform.forward, out RaycastHit hit) ? hit.transform.root.name + " " + hit.collider.tag : "nothing";
		}
		foreach (GameObject go in Engine.Objects)
			if (go.GetComponent<Light>() is Light light) items["shadows"] = light.shadows.ToString();
		items["time scale"] = Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture);
		items["sound volume"] = AudioListener.volume.ToString(CultureInfo.InvariantCulture);
		return items;
	}

	/// <summary>
	/// "A/B/C" gives "A/B"; a path without a slash gives null.
	/// </summary>
	static string Parent(string path) { return path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : null; }

	string Flush()
	{
		Dictionary<string, string> now = Look();
		foreach (var kv in now)
		{
			bool had = shown.TryGetValue(kv.Key, out string old);
			if (had && old == kv.Value) continue;
			// A new or changed value prints as "key: value". A newly shown object prints only if
			// it is top-level, its parent was already shown, or its parent is not shown now.
			// Opening a menu therefore lists the menu, not each child.
			if (kv.Value != "")
				output.Add(kv.Key + ": " + kv.Value);
			else if (!(Parent(kv.Key) is string parent) || shown.ContainsKey(parent) || !now.ContainsKey(parent))
				output.Add("shown " + kv.Key);
		}
		// A removed " button" key whose object is still shown means the button became
		// interactable. Objects that disappear follow the mirror rule for "shown".
		foreach (var kv in shown)
			if (kv.Key.EndsWith(" button") && !now.ContainsKey(kv.Key) && now.ContainsKey(kv.Key.Substring(0, kv.Key.Length - 7)))
				output.Add(kv.Key + ": interactable");
			else if (kv.Value == "" && !now.ContainsKey(kv.Key))
				if (!(Parent(kv.Key) is string parent) || now.ContainsKey(parent) || !shown.ContainsKey(parent))
					output.Add("hidden " + kv.Key);
		// The snapshot is replaced only after both comparisons, and the buffer is cleared once it
		// has been joined.
		shown = now;
		string text = string.Join("\n", output);
		output.Clear();
		return text;
	}
}
