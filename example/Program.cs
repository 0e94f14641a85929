/*
 * Runs the game from a text script read on standard input. Main registers the scenes, loads the
 * boot scene and runs two frames. It then reads lines until input ends or Host reports a quit.
 * Split breaks each line into words and Act turns the first word into a Host or SceneManager call.
 * After most actions Act runs two more frames. An exception from any line is printed and counted,
 * and the exit code is 1 if there was at least one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game's scripts: builds the scenes in code, starts at "Scene Boot",
/// runs the frame loop and takes the player's actions from standard input, one a line, until the
/// input ends or the game quits.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Host.LoadFirstScene("Scene Boot");
		Host.RunFrames(2);
		int errors = 0;
		string line;
		// The quit check comes first, so once the game asks to quit no further line is read.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			List<string> words = Split(line);
			// Split drops the quote marks, so a quoted word starting with "#" also counts as a
			// comment line.
			if (words.Count == 0 || words[0].StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			// A line with too few words fails here too. For example, "tap Foo" reads w[2] and
			// throws an index exception, which is counted like any other failure.
			try {
				Act(words);
			} catch (Exception e) {
				errors++;
				Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
			}
		}
		if (Host.QuitRequested) {
			Console.WriteLine("[quit]");
		}
		return errors == 0 ? 0 : 1;
	}

	static void Act(List<string> w)
	{
		// The invariant culture makes "0.5" parse the same way under any system locale. A
		// malformed number throws, and Main catches it.
		float Number(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
		switch (w[0]) {
		case "tap":
			Tap(Find(w[1]), w[2], w.Count > 3 ? w[3] : null);
			break;
		case "drag":
			Host.Drag(Find(w[1]), Number(2), Number(3));
			break;
		case "key":
			// The key name is matched to a KeyCode member ignoring case. One frame runs here and
			// two more after the switch.
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			Host.RunFrames(1);
			break;
		case "axis":
			Host.HoldAxis(w[1], Number(2));
			break;
		case "enter":
		case "stay":
		case "exit":
			// This turns "enter" into "Enter", giving the same phase names that hit passes to
			// Collide.
			Host.Trigger(Find(w[1]), Find(w[2]), char.ToUpper(w[0][0]) + w[0].Substring(1));
			break;
		case "hit":
			// All three phases use the same contact point, from words 3 to 5. Only Enter is
			// followed by a frame of its own.
			Host.Collide(Find(w[1]), Find(w[2]), new Vector3(Number(3), Number(4), Number(5)), "Enter");
			Host.RunFrames(1);
			Host.Collide(Find(w[1]), Find(w[2]), new Vector3(Number(3), Number(4), Number(5)), "Stay");
			Host.Collide(Find(w[1]), Find(w[2]), new Vector3(Number(3), Number(4), Number(5)), "Exit");
			break;
		case "gui":
			Host.ClickGui(w[1]);
			break;
		case "wait":
			// The two frames after the switch complete the wait. If FrameTime were 0.02, "wait 1"
			// would run 50 − 2 = 48 frames here, 50 in all.
			Host.RunFrames(Mathf.RoundToInt(Number(1) / Host.FrameTime) - 2);
			break;
		case "load":
			SceneManager.LoadScene(w[1]);
			break;
		case "show":
			Console.WriteLine(Show(Find(w[1])));
			// show and prefs return early, so reading state never advances the game.
			return;
		case "prefs":
			foreach (KeyValuePair<string, object> pref in Host.Prefs) {
				Console.WriteLine(pref.Key + " = " + pref.Value);
			}
			return;
		default:
			throw new ArgumentException("unknown action " + w[0]);
		}
		// A second frame lets the objects of a scene that the action loaded start.
		Host.RunFrames(2);
	}

	static GameObject Find(string name)
	{
		GameObject go = Host.FindAny(name);
		// Failing here names the missing object in the error, rather than letting a null reach the
		// action.
		if (go == null) {
			throw new ArgumentException("no object " + name);
		}
		return go;
	}

	/// <summary>
	/// A UI control's click as the scene wires it: the named public method of a component on the
	/// object, with its argument.
	/// </summary>
	static void Tap(GameObject go, string method, string argument)
	{
		foreach (Component c in go.GetComponents<Component>()) {
			foreach (MethodInfo m in c.GetType().GetMethods()) {
				ParameterInfo[] parameters = m.GetParameters();
				// The first public method with a matching name and parameter count wins, one
				// parameter when an argument is given and none otherwise. The search runs over
				// every component, Transform included.
				if (m.Name != method || parameters.Length != (argument == null ? 0 : 1)) {
					continue;
				}
				// The text argument is converted to the parameter's type with the invariant
				// culture, so "3" works for an int parameter. A type that Convert cannot reach
				// throws.
				object[] args = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
				try {
					m.Invoke(c, args);
				} catch (TargetInvocationException e) {
					// Rethrowing the inner exception with its stack kept lets Main print the
					// game's own exception type instead of TargetInvocationException.
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return;
			}
		}
		throw new ArgumentException("no method " + method + " on " + go.name);
	}

	static string Show(GameObject go)
	{
		var text = new StringBuilder(go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position);
		// The type tests are separate ifs, so one component can add several parts. A Slider adds
		// its value and its Selectable state, and an Image adds its sprite and its Graphic colour.
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Text) text.Append(", text \"" + ((Text)c).text + "\"");
			if (c is Slider) text.Append(", value " + ((Slider)c).value.ToString("F3", CultureInfo.InvariantCulture) + ", colour " + ((Slider)c).colors.disabledColor);
			if (c is Selectable) text.Append(", " + c.GetType().Name + (((Selectable)c).interactable ? " interactable" : " not interactable"));
			if (c is Image) text.Append(", sprite " + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name));
			if (c is Graphic) text.Append(", colour " + ((Graphic)c).color);
			if (c is Light) text.Append(", light " + (((Light)c).enabled ? "on" : "off"));
			if (c is Skybox) text.Append(", skybox " + ((Skybox)c).material);
			if (c is MeshFilter) text.Append(", mesh centre " + Centre(((MeshFilter)c).mesh.vertices));
			if (c is WheelCollider) text.Append(", steer " + ((WheelCollider)c).steerAngle + ", motor " + ((WheelCollider)c).motorTorque + ", brake " + ((WheelCollider)c).brakeTorque);
			if (c is AICarEngineScript) text.Append(", speed " + ((AICarEngineScript)c).currentSpeed + (((AICarEngineScript)c).reversing ? ", reversing" : ""));
		}
		return text.ToString();
	}

	static Vector3 Centre(Vector3[] points)
	{
		// The result is the plain average of the points. For the 14 body points that Scenes.Car
		// sets, which are symmetric about the origin, it starts at (0, 0, 0).
		Vector3 sum = Vector3.zero;
		foreach (Vector3 point in points) {
			sum += point;
		}
		return sum / points.Length;
	}

	/// <summary>
	/// Words split at spaces; a quoted name keeps its spaces.
	/// </summary>
	static List<string> Split(string line)
	{
		var words = new List<string>();
		var word = new StringBuilder();
		// any records that a word has begun, so an empty pair of quotes still yields an empty
		// word. It also means runs of spaces yield no empty words.
		bool quoted = false, any = false;
		foreach (char ch in line) {
			if (ch == '"') {
				// Quote marks only switch quoting and are not kept. For example, tap "Button
				// Start" Go gives tap, Button Start, Go. An unclosed quote runs to the end of the
				// line.
				quoted = !quoted;
				any = true;
			} else if (ch == ' ' && !quoted) {
				if (any) words.Add(word.ToString());
				word.Clear();
				any = false;
			} else {
				word.Append(ch);
				any = true;
			}
		}
		if (any) words.Add(word.ToString());
		return words;
	}
}
