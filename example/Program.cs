// The host: stands in for Unity's player. It builds the scene (Scene.cs), loads it, runs the frames of the
// start-up, then reads commands from standard input, one a line, and ends with the input.
//   dotnet run --project example -- [dataFolder]      (default: "data" in the working folder)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
	const int StartupFrames = 60;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static Scene scene;

	static int Main(string[] args)
	{
		Player.Begin(args.Length > 0 ? args[0] : "data");
		scene = new Scene();
		scene.Build();
		Player.LoadScene();
		Frames(StartupFrames);

		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			line = StripComment(line).Trim();
			if (line.Length == 0) continue;
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("host: " + line + ": " + e.Message);
			}
		}
		Player.Quit();
		return 0;
	}

	// '#' starts a comment at the start of a line or after a blank ("button Claim#2" keeps its '#').
	static string StripComment(string line)
	{
		for (int i = 0; i < line.Length; i++)
			if (line[i] == '#' && (i == 0 || char.IsWhiteSpace(line[i - 1]))) return line.Substring(0, i);
		return line;
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) Player.Frame(); }

	static void Tap(float x, float y)
	{
		Player.SetMouse(x, y, true);
		Player.Frame();
		Player.SetMouse(x, y, false);
		Player.Frame();
	}

	static void Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "frames":
				Frames(int.Parse(w[1], Inv));
				break;
			case "tap":
				Tap(F(w[1]), F(w[2]));
				break;
			case "drag":
				{
					float x1 = F(w[1]), y1 = F(w[2]), x2 = F(w[3]), y2 = F(w[4]);
					int n = int.Parse(w[5], Inv);
					Player.SetMouse(x1, y1, true);
					Player.Frame();
					for (int i = 1; i <= n; i++)
					{
						float t = i / (float)n;
						Player.SetMouse(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true);
						Player.Frame();
					}
					Player.SetMouse(x2, y2, false);
					Player.Frame();
					break;
				}
			case "tapon":
				{
					Camera cam = Need(Pick(w[1], true), w[1]).GetComponent<Camera>();
					if (cam == null) throw new Exception("no Camera on " + w[1]);
					string name = Unquote(rest.Substring(w[1].Length).Trim());
					Vector3 p = cam.WorldToScreenPoint(Need(Pick(name, true), name).transform.position);
					Tap(p.x, p.y);
					break;
				}
			case "key":
				Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Player.Frame();
				break;
			case "button":
				PressButton(Unquote(rest));
				break;
			case "send":
				Send(rest);
				break;
			case "pause":
				Player.Pause(true);
				Player.Frame();
				break;
			case "resume":
				Player.Pause(false);
				Player.Frame();
				break;
			case "text":
				PrintText(Unquote(rest));
				break;
			case "image":
				PrintImage(Unquote(rest));
				break;
			case "state":
				State.Print(scene);
				break;
			case "items":
				State.PrintItems(scene);
				break;
			default:
				Console.Error.WriteLine("host: unknown command: " + line);
				break;
		}
	}

	static float F(string s) { return float.Parse(s, Inv); }

	static string Unquote(string s)
	{
		return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
	}

	static GameObject Need(GameObject go, string name)
	{
		if (go == null) throw new Exception("no object named " + name);
		return go;
	}

	// Objects of a name, in creation order. A name may be a path "Parent/Child" (the last names of the chain).
	static IEnumerable<GameObject> Named(string path)
	{
		string[] parts = path.Split('/');
		foreach (GameObject go in Player.AllObjects)
		{
			Transform t = go.transform;
			bool ok = true;
			for (int i = parts.Length - 1; i >= 0 && ok; i--, t = t == null ? null : t.parent)
				ok = t != null && t.name == parts[i];
			if (ok) yield return go;
		}
	}

	// NAME[#K]: the K-th (from 1) object of that name that passes the filter, active ones first (creation order
	// among each), or active ones only.
	static GameObject Pick(string spec, bool activeOnly, Func<GameObject, bool> filter = null)
	{
		int k = 1;
		string name = spec;
		int hash = spec.LastIndexOf('#');
		if (hash > 0 && int.TryParse(spec.Substring(hash + 1), NumberStyles.None, Inv, out int kk) && kk > 0)
		{
			k = kk;
			name = spec.Substring(0, hash);
		}
		var all = Named(name).Where(g => filter == null || filter(g)).ToList();
		var list = all.Where(g => g.activeInHierarchy).ToList();
		if (!activeOnly) list.AddRange(all.Where(g => !g.activeInHierarchy));
		return list.Skip(k - 1).FirstOrDefault();
	}

	// button NAME[#K]: the K-th active object of that name (K from 1): pointer down and up, onClick, a frame.
	static void PressButton(string name)
	{
		GameObject go = Pick(name, true);
		if (go == null) throw new Exception("no active object " + name);
		if (go.GetComponent<Button>() == null && go.GetComponents<IPointerDownHandler>().Length == 0)
			Console.Error.WriteLine("host: " + name + " is not a button");
		try
		{
			foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
			foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
			Button b = go.GetComponent<Button>();
			if (b != null) b.onClick.Invoke();
		}
		catch (Exception e)
		{
			Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
		}
		Player.Frame();
	}

	// send OBJECT METHOD [ARG]: what a persistent call does; OBJECT and an object ARG are found among all
	// objects, active or not. OBJECT may be quoted ("Copy paste"); ARG is the rest of the line.
	static void Send(string rest)
	{
		string objName, tail;
		if (rest.StartsWith("\""))
		{
			int end = rest.IndexOf('"', 1);
			objName = rest.Substring(1, end - 1);
			tail = rest.Substring(end + 1).Trim();
		}
		else
		{
			int sp = rest.IndexOfAny(new[] { ' ', '\t' });
			objName = sp < 0 ? rest : rest.Substring(0, sp);
			tail = sp < 0 ? "" : rest.Substring(sp + 1).Trim();
		}
		int sp2 = tail.IndexOfAny(new[] { ' ', '\t' });
		string method = sp2 < 0 ? tail : tail.Substring(0, sp2);
		string arg = sp2 < 0 ? null : Unquote(tail.Substring(sp2 + 1).Trim());
		GameObject go = Need(Pick(objName, false), objName);

		int count = arg == null ? 0 : 1;
		foreach (bool publicOnly in new[] { true, false })
			foreach (Component c in go.GetComponents<Component>())
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((m.Name != method && m.Name != "set_" + method) || m.IsPublic != publicOnly) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != count) continue;
					object[] values = new object[count];
					if (count == 1 && !TryConvert(arg, ps[0].ParameterType, out values[0])) continue;
					try
					{
						m.Invoke(c, values);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException ?? e);
					}
					Player.Frame();
					return;
				}
		throw new Exception("no method " + method + (arg == null ? "()" : "(" + arg + ")") + " on " + objName);
	}

	static bool TryConvert(string s, Type type, out object value)
	{
		value = null;
		try
		{
			if (type == typeof(string)) value = s;
			else if (type == typeof(int)) value = int.Parse(s, Inv);
			else if (type == typeof(float)) value = float.Parse(s, Inv);
			else if (type == typeof(bool)) value = bool.Parse(s);
			else if (type.IsEnum) value = Enum.Parse(type, s, true);
			else if (type == typeof(GameObject)) value = Pick(s, false);
			else if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Pick(s, false);
				value = go == null ? null : go.GetComponent(type);
			}
			else return false;
		}
		catch (Exception)
		{
			return false;
		}
		return value != null;
	}

	// text NAME: prints "text <NAME>=<text> font=<font name or ->" for a Text, GUIText or InputField.
	static void PrintText(string name)
	{
		GameObject go = Pick(name, false, HasText);
		if (go == null) throw new Exception("no text object named " + name);
		string text, font = null, color = "";
		if (go.GetComponent<Text>() != null)
		{
			text = go.GetComponent<Text>().text;
			font = go.GetComponent<Text>().font == null ? null : go.GetComponent<Text>().font.name;
		}
		else if (go.GetComponent<GUIText>() != null)
		{
			text = go.GetComponent<GUIText>().text;
			font = go.GetComponent<GUIText>().font == null ? null : go.GetComponent<GUIText>().font.name;
			Color32 c = go.GetComponent<GUIText>().material.color;
			color = " color=" + c.r + "," + c.g + "," + c.b + "," + c.a;
		}
		else text = go.GetComponent<InputField>().text;
		Console.WriteLine("text " + name + "=" + (text ?? "").Replace("\n", "\\n") + " font=" + (font ?? "-") + color);
	}

	// image NAME: prints "image <NAME>=<sprite name or -> size=<sprite width>x<height>" for an Image.
	static void PrintImage(string name)
	{
		GameObject go = Pick(name, false, g => g.GetComponent<Image>() != null);
		if (go == null) throw new Exception("no image object named " + name);
		Sprite s = go.GetComponent<Image>().sprite;
		Console.WriteLine("image " + name + "=" + (s == null ? "-" : s.name) + " size=" + (s == null ? "-" : (int)s.rect.width + "x" + (int)s.rect.height));
	}

	static bool HasText(GameObject g)
	{
		return g.GetComponent<Text>() != null || g.GetComponent<GUIText>() != null || g.GetComponent<InputField>() != null;
	}
}
