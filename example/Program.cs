// The start: does the host's part for the game's scripts. It registers the scenes, loads "Init" at
// the first `frames` and plays them from typed commands, one a line, on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Set by the first "frames" command; after that the first scene is not loaded again and
	/// "joystick" no longer adds a name.
	/// </summary>
	static bool nacteno;
	/// <summary>
	/// Numbers are parsed and printed with the invariant culture, so "0.5" reads the same whatever
	/// the machine's locale is.
	/// </summary>
	static readonly CultureInfo ci = CultureInfo.InvariantCulture;

	public static void Main (string[] args)
	{
		EngineHost.Reset ();
		// A fixed seed makes the game's random choices repeat from run to run, so one command
		// script gives the same output each time.
		UnityEngine.Random.InitState (1);
		// The first argument, when given, names the file that holds the prefs; otherwise the
		// default name is used.
		EngineHost.PlayerPrefsFile = args.Length > 0 ? args [0] : "hra.prefs.json";
		Sceny.Registruj ();
		string radek;
		while (!EngineHost.QuitRequested && (radek = Console.ReadLine ()) != null) {
			// A null separator splits on any whitespace and empty entries are dropped, so "
			// frames   10 " gives two tokens; a blank line or a first token starting with "#" is
			// skipped.
			string[] s = radek.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (s.Length == 0 || s [0].StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + radek.Trim ());
			// A bad number or a missing argument is reported for that line only, and the loop goes
			// on with the next command.
			try {
				if (!Proved (s))
					Console.WriteLine ("Unknown command: " + radek.Trim ());
			} catch (FormatException) {
				Console.WriteLine ("Bad number in: " + radek.Trim ());
			} catch (IndexOutOfRangeException) {
				Console.WriteLine ("Missing argument in: " + radek.Trim ());
			}
			// "quit" is accepted by Proved and then ends the loop here, before any more input is
			// read.
			if (s [0] == "quit")
				break;
		}
		// Prefs are saved once, after the loop, whether it ended by quit, by the game asking to
		// quit or by end of input.
		PlayerPrefs.Save ();
	}

	static float F (string s)
	{
		return float.Parse (s, ci);
	}

	static bool Proved (string[] s)
	{
		switch (s [0]) {
		case "frames":
			// Loading waits for the first "frames", so "joystick" lines before it are in place
			// before the scene starts.
			if (!nacteno) {
				nacteno = true;
				EngineHost.LoadFirstScene ();
			}
			// Each frame is stepped at a fixed 1/60 s, so "frames 120" advances two seconds of
			// game time.
			EngineHost.Step (int.Parse (s [1]), 1f / 60f);
			return true;
		case "click":
		case "swipe":
			// click and swipe need an active object with exactly that name that carries an
			// event-system handler component; the first match is used, and swipe also needs a
			// distance as its second argument.
			GameObject g = EngineHost.ActiveObjects ().FirstOrDefault (o => o.name == s [1] && o.GetComponent<IEventSystemHandler> () != null);
			if (g == null)
				Console.WriteLine ("No active UI object named " + s [1]);
			else if (s [0] == "click")
				EngineHost.Click (g);
			else
				EngineHost.Drag (g, F (s [2]));
			return true;
		case "key":
			KeyCode k;
			// Key names are matched to KeyCode ignoring case, so "key escape" presses Escape.
			if (Enum.TryParse (s [1], true, out k))
				EngineHost.PressKey (k);
			else
				Console.WriteLine ("Unknown key " + s [1]);
			return true;
		case "axis":
			EngineHost.SetAxis (s [1], F (s [2]));
			return true;
		case "tilt":
			EngineHost.SetAcceleration (new Vector3 (F (s [1]), F (s [2]), F (s [3])));
			return true;
		case "touch":
			EngineHost.Touch (new Vector2 (F (s [1]), F (s [2])));
			return true;
		case "untouch":
			EngineHost.Untouch ();
			return true;
		case "head":
			VR_Ovladani vr = UnityEngine.Object.FindObjectOfType<VR_Ovladani> ();
			// A head turn needs a VR_Ovladani with a gyro object and VR_System reporting VR; the
			// three numbers are Euler angles in degrees.
			if (vr == null || vr.gyroObjekt == null || !VR_System.MamVR ())
				Console.WriteLine ("No VR head");
			else
				vr.gyroObjekt.rotation = Quaternion.Euler (F (s [1]), F (s [2]), F (s [3]));
			return true;
		case "slide":
			Slider slider = EngineHost.ActiveObjects ().Select (o => o.GetComponent<Slider> ()).FirstOrDefault (o => o != null && o.name == s [1]);
			if (slider == null)
				Console.WriteLine ("No active slider named " + s [1]);
			else
				slider.value = F (s [2]);
			return true;
		case "orientation":
			ScreenOrientation orientace;
			if (Enum.TryParse (s [1], true, out orientace))
				Screen.orientation = orientace;
			else
				Console.WriteLine ("Unknown orientation " + s [1]);
			return true;
		case "mouse":
			// Only x and y are given; z stays 0.
			EngineHost.SetMousePosition (new Vector3 (F (s [1]), F (s [2])));
			return true;
		case "joystick":
			// The tokens after the command are joined by single spaces into one name and appended
			// to the names already reported, so "joystick Pad   One" adds "Pad One".
			if (nacteno)
				Console.WriteLine ("A controller is connected before the first frame");
			else
				EngineHost.SetJoystickNames (Input.GetJoystickNames ().Concat (new[] { string.Join (" ", s.Skip (1)) }).ToArray ());
			return true;
		case "screen":
			Obrazovka ();
			return true;
		case "quit":
			return true;
		}
		// Any other first token falls through to here, and Main prints it as unknown.
		return false;
	}

	/// <summary>Each active UI object with its text or state.</summary>
	static void Obrazovka ()
	{
		// Only UI objects, those with a RectTransform, are listed. Each shows the first of text,
		// toggle, slider, image fill or button found on it, in that order.
		foreach (GameObject g in EngineHost.ActiveObjects ().Where (o => o.transform is RectTransform)) {
			Text t = g.GetComponent<Text> ();
			Toggle toggle = g.GetComponent<Toggle> ();
			Slider slider = g.GetComponent<Slider> ();
			Image image = g.GetComponent<Image> ();
			// A text with a line break prints on one line, and an image with fillAmount 0.25
			// prints "fill 0.25".
			string stav = t != null ? "\"" + t.text.Replace ("\n", " ") + "\""
				: toggle != null ? (toggle.isOn ? "[x]" : "[ ]")
				: slider != null ? "= " + slider.value.ToString (ci)
				: image != null ? "fill " + image.fillAmount.ToString ("0.##", ci)
				: g.GetComponent<Button> () != null ? "(button)" : "";
			Console.WriteLine ("  " + g.name + " " + stav);
		}
		if (Camera.main != null)
			Console.WriteLine ("  [camera field of view " + Camera.main.fieldOfView.ToString ("0.#", ci) + "]");
		// Each flying machine is listed by name and x position, marked locked when its ziskano
		// flag is false and flying when aktivni is set.
		foreach (Litatko l in UnityEngine.Object.FindObjectsOfType<Litatko> ())
			Console.WriteLine ("  [" + l.name + " x " + l.transform.position.x.ToString ("0.#", ci) + (l.GetComponent<LitatkoKoupeni> ().ziskano ? "" : ", locked") + (l.aktivni ? ", flying" : "") + "]");
	}
}
