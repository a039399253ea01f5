// The host example: loads a scene (default "menu") and runs the commands read from standard input, one a
// line. See README.md for the commands. PREFS=file keeps PlayerPrefs in that file; SCREEN=WxH sets the screen;
// SEED=n seeds Random before the first scene loads (else it stays seeded from the clock).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Facebook.Unity;
using GameSparks;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Setup happens in this order: culture, screen, prefs file, seed, scene registration and the
	/// first load. After that, each input line runs until end of input or "quit", and Host.Quit is
	/// called either way.
	/// </summary>
	public static int Main(string[] args)
	{
		// Both the default and current cultures are invariant, so parsing and printing numbers use
		// '.' whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string screen = Environment.GetEnvironmentVariable("SCREEN");
		if (!string.IsNullOrEmpty(screen))
		{
			// For example, "1080X1920" lowercases to "1080x1920" and splits into 1080 and 1920; a
			// value without an 'x' throws here, before any scene loads.
			string[] wh = screen.ToLower().Split('x');
			Host.SetScreen(int.Parse(wh[0]), int.Parse(wh[1]));
		}
		// When PREFS is unset, this assigns null.
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PREFS");
		string seed = Environment.GetEnvironmentVariable("SEED");
		// Seeding happens before the first scene loads, so the scene's scripts see the seeded
		// sequence.
		if (!string.IsNullOrEmpty(seed)) UnityEngine.Random.InitState(int.Parse(seed));
		Scenes.Register();
		// The first load is outside the try, so a failure here ends the program with the
		// exception.
		Run("load " + (args.Length > 0 ? args[0] : "menu"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Each command is echoed before it runs, so the output reads as a transcript.
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { Run(line); }
			catch (Exception ex) { Console.WriteLine("error: " + (ex.InnerException ?? ex).Message); }
		}
		Host.Quit();
		return 0;
	}

	/// <summary>Runs one command line.</summary>
	public static void Run(string line)
	{
		// A null separator splits on any whitespace, and empty entries are dropped.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w[0] == "tap" || w[0] == "set" || w[0] == "show")
			w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		switch (w[0])
		{
			// One frame runs after the load.
			case "load": Host.LoadScene(w[1]); Host.Frame(); break;
			case "wait": Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			// Plain "focus" means true.
			case "focus": Host.Focus(w.Length < 2 || bool.Parse(w[1])); break;
			case "tap": Tap(w); break;
			case "set": Set(w); break;
			case "touch": Host.Touch(Num(w[1]), Num(w[2])); break;
			case "move": Host.Move(Num(w[1]), Num(w[2])); break;
			case "release": Host.Release(); break;
			case "show": Console.Write(Show(Object(w[1]).transform, "")); break;
			case "prefs":
				foreach (var p in PlayerPrefs.All()) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			case "fbuser": FB.HostUser = w[1]; break;
			// Leading slashes are trimmed from the key, and the rest of the line is joined back
			// with single spaces as the value.
			case "graph": FB.HostGraph[w[1].TrimStart('/')] = string.Join(" ", w.Skip(2)); break;
			case "board": Backend.AddEntry(w[1], w[2], long.Parse(w[3])); break;
			case "map": server_controller.HostRows.Add(string.Join(" ", w.Skip(1))); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Object(string name)
	{
		GameObject go = Host.Find(name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	static Component Script(GameObject go, string typeName)
	{
		// The match uses the type's simple name, so a namespace is neither needed nor checked, and
		// the first matching component wins.
		Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == typeName);
		if (c == null) throw new ArgumentException(go.name + " has no " + typeName);
		return c;
	}

	/// <summary>tap OBJECT COMPONENT.METHOD [ARG...]: a public method, as a button's OnClick calls it; prints what it returns.</summary>
	static void Tap(string[] w)
	{
		string[] cm = w[2].Split('.');
		Component c = Script(Object(w[1]), cm[0]);
		string[] args = w.Skip(3).ToArray();
		// The method is picked by name and argument count only, so among overloads with the same
		// count the first one reflection lists is called.
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == args.Length);
		if (m == null) throw new ArgumentException(cm[0] + " has no public " + cm[1] + " with " + args.Length + " arguments");
		ParameterInfo[] ps = m.GetParameters();
		// Each argument is converted to its parameter's type by Value.
		object result = m.Invoke(c, ps.Select((p, i) => Value(args[i], p.ParameterType)).ToArray());
		if (m.ReturnType != typeof(void)) Console.WriteLine("= " + Convert.ToString(result, CultureInfo.InvariantCulture));
	}

	/// <summary>set OBJECT COMPONENT.MEMBER VALUE: a field or property, as the scene sets it.</summary>
	static void Set(string[] w)
	{
		string[] cm = w[2].Split('.');
		Component c = Script(Object(w[1]), cm[0]);
		// The value is rejoined with spaces, so an unquoted value of several words still arrives
		// whole.
		string value = string.Join(" ", w.Skip(3));
		// A field of that name is set in preference to a property.
		FieldInfo f = c.GetType().GetField(cm[1]);
		PropertyInfo p = c.GetType().GetProperty(cm[1]);
		if (f != null) f.SetValue(c, Value(value, f.FieldType));
		else if (p != null) p.SetValue(c, Value(value, p.PropertyType));
		else throw new ArgumentException(cm[0] + " has no " + cm[1]);
	}

	/// <summary>
	/// Types are tried in order: string, bool, enum, primitive (for example "3" for an int), and
	/// otherwise the text names a scene object, returned as is or as its component of that type.
	/// </summary>
	static object Value(string s, Type type)
	{
		if (type == typeof(string)) return s;
		if (type == typeof(bool)) return bool.Parse(s);
		if (type.IsEnum) return Enum.Parse(type, s);
		if (type.IsPrimitive) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		GameObject go = Object(s);
		// GetComponent gives null when the named object lacks that component.
		return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
	}

	/// <summary>The object and its children: active, local position, scale, texts, sprite and sound.</summary>
	public static string Show(Transform t, string indent)
	{
		// Each level of depth adds two spaces of indent, and scale is printed only when it differs
		// from one.
		StringBuilder sb = new StringBuilder(indent + t.name + (t.gameObject.activeSelf ? "" : " [inactive]")
			+ " pos" + t.localPosition + (t.localScale == Vector3.one ? "" : " scale" + t.localScale));
		Text text = t.GetComponent<Text>();
		TMPro.TMP_Text tmp = t.GetComponent<TMPro.TMP_Text>();
		Image image = t.GetComponent<Image>();
		if (text != null) sb.Append(" text \"" + text.text + "\"");
		if (tmp != null) sb.Append(" text \"" + tmp.text + "\"");
		// An override sprite is shown in place of the sprite when set.
		if (image != null && (image.overrideSprite ?? image.sprite) != null) sb.Append(" sprite " + (image.overrideSprite ?? image.sprite).name);
		// Fill is printed only below 1, with two decimals.
		if (image != null && image.fillAmount < 1f) sb.Append(" fill " + image.fillAmount.ToString("0.00"));
		Spine.Unity.SkeletonGraphic skeleton = t.GetComponent<Spine.Unity.SkeletonGraphic>();
		if (skeleton != null) sb.Append(" skin " + skeleton.Skeleton.Skin + " anim " + skeleton.AnimationState.Current);
		CanvasGroup group = t.GetComponent<CanvasGroup>();
		if (group != null) sb.Append(" alpha " + group.alpha + (group.interactable ? "" : " not interactable"));
		Button button = t.GetComponent<Button>();
		if (button != null && !button.interactable) sb.Append(" not interactable");
		foreach (AudioSource audio in t.GetComponents<AudioSource>())
			sb.Append(" sound " + (audio.clip == null ? "none" : audio.clip.name) + (audio.isPlaying ? " playing" : " stopped")
				+ (audio.lastPlayed == null ? "" : " last " + audio.lastPlayed.name));
		sb.AppendLine();
		// Children are printed depth first, each under its parent.
		foreach (Transform child in t) sb.Append(Show(child, indent + "  "));
		return sb.ToString();
	}
}
