using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's commands: click, drag, tap, wait, dump and quit. Each command runs one frame after it.
/// </summary>
public static class Commands
{
	/// <summary>Runs one command line; false once the game has quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "click":
				GameObject target = Touchable(words, output);
				if (target != null)
				{
					target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "drag":
				GameObject dragged = Touchable(words, output);
				if (dragged != null && words.Length >= 4)
					dragged.SendMessage("OnDrag", new Vector2(Number(words[2]), Number(words[3])), SendMessageOptions.DontRequireReceiver);
				break;
			case "tap":
				if (words.Length < 3)
				{
					output.WriteLine("usage: tap X Y");
					break;
				}
				// A dialog's blocker covers the screen and catches the tap.
				GameObject blocker = Scene.DialogBlockers.FirstOrDefault(b => b.activeInHierarchy);
				if (blocker != null)
				{
					output.WriteLine("refused: " + blocker.name + " is up and catches the tap");
					break;
				}
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				if (UICamera.fallThrough != null)
					UICamera.fallThrough.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "wait":
				Engine.Run(words.Length > 1 ? Number(words[1]) : 1f);
				break;
			case "dump":
				Dump(output, words.Length > 1 ? Engine.FindAny(words[1]) : null);
				break;
			case "quit":
				Engine.Quit();
				output.WriteLine("quit");
				return false;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
		// The game may have quit itself (Application.Quit, as the exit dialog's Yes does).
		if (Engine.HasQuit)
		{
			output.WriteLine("quit");
			return false;
		}
		Engine.Frame();
		return true;
	}

	/// <summary>The object a tap reaches, or null with the reason written.</summary>
	static GameObject Touchable(string[] words, TextWriter output)
	{
		if (words.Length < 2)
		{
			output.WriteLine("usage: " + words[0] + " PATH");
			return null;
		}
		GameObject go = Engine.FindAny(words[1]);
		if (go == null)
			output.WriteLine("refused: no object " + words[1]);
		else if (!words[1].Contains("/") && Engine.Roots.Sum(r => r.GetComponentsInChildren<Transform>(true).Count(t => t.gameObject.name == words[1])) > 1)
			output.WriteLine("refused: " + words[1] + " is not a unique name; give its path");
		else if (!go.activeInHierarchy)
			output.WriteLine("refused: " + words[1] + " is inactive");
		else if (go.GetComponents<Collider>().Any(c => !c.enabled))
			output.WriteLine("refused: " + words[1] + " has its collider disabled");
		else if (Cameras(go.transform).Any(c => c.eventReceiverMask.value == 0))
			output.WriteLine("refused: " + words[1] + " is served by a camera whose event mask is 0");
		else
			return go;
		return null;
	}

	// The UI cameras that serve a widget: those on it and on its parents.
	static System.Collections.Generic.IEnumerable<UICamera> Cameras(Transform t)
	{
		for (; t != null; t = t.parent)
			foreach (UICamera camera in t.gameObject.GetComponents<UICamera>())
				yield return camera;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Prints the active objects as an indented tree with each label's text and each sprite's name and fill.</summary>
	public static void Dump(TextWriter output, GameObject root)
	{
		if (root != null)
			Dump(output, root.transform, 0);
		else
			foreach (GameObject go in Engine.Roots.ToList())
				Dump(output, go.transform, 0);
	}

	static void Dump(TextWriter output, Transform t, int depth)
	{
		if (!t.gameObject.activeSelf)
			return;
		string text = new string(' ', depth * 2) + t.gameObject.name;
		foreach (UILabel label in t.gameObject.GetComponents<UILabel>())
			text += " [label \"" + label.text + "\"]";
		foreach (UISprite sprite in t.gameObject.GetComponents<UISprite>())
			text += " [sprite " + sprite.spriteName + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]";
		output.WriteLine(text);
		for (int i = 0; i < t.childCount; i++)
			Dump(output, t.GetChild(i), depth + 1);
	}
}
