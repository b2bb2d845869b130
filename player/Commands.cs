/*
 * Turns each typed line into one action on Engine or on the loaded scene. The first word picks the
 * action and the remaining words are its arguments. press reaches game methods by reflection and
 * then runs one frame. show prints the scene's current GUI screen, its non-empty texts, stars,
 * score and balls. leave and return send the pause and focus messages as a pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands, one a line: what Unity's input, buttons and frame loop would do.
/// </summary>
public class Commands {

	protected Scene scene;
	protected TextWriter output;

	public Commands(Scene scene, TextWriter output) {
		this.scene = scene;
		this.output = output;
	}

	public void execute(string line) {
		// Splitting with RemoveEmptyEntries lets repeated spaces pass, and a blank line yields no
		// words and does nothing.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
			case "wait":
				// The seconds parse with the invariant culture, so "wait 0.5" reads the same under
				// any system locale.
				Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "left":
				// A tap at the middle of the screen's left half, for example (270, 960) on a
				// 1080x1920 screen; right taps the middle of the right half.
				Engine.click(new Vector3(Screen.width * 0.25f, Screen.height * 0.5f, 0f));
				break;
			case "right":
				Engine.click(new Vector3(Screen.width * 0.75f, Screen.height * 0.5f, 0f));
				break;
			case "key":
				Engine.key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "press":
				press(words[1], words[2..]);
				Engine.frame();
				break;
			case "show":
				show();
				break;
			case "leave":
				Engine.sendAll("OnApplicationPause", true);
				Engine.sendAll("OnApplicationFocus", false);
				break;
			case "return":
				Engine.sendAll("OnApplicationPause", false);
				Engine.sendAll("OnApplicationFocus", true);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Type[#i].method: the public method on the i-th active component of that type, as a button's
	/// OnClick calls it.
	/// </summary>
	protected void press(string target, string[] args) {
		int dot = target.LastIndexOf('.');
		string typeName = target.Substring(0, dot);
		int index = 0;
		int hash = typeName.IndexOf('#');
		if (hash >= 0) {
			index = int.Parse(typeName.Substring(hash + 1));
			typeName = typeName.Substring(0, hash);
		}
		List<MonoBehaviour> found = Engine.findAll<MonoBehaviour>().FindAll(mb => mb.GetType().Name == typeName);
		if (index >= found.Count) {
			output.WriteLine("no active " + typeName + "#" + index);
			return;
		}
		string name = target.Substring(dot + 1);
		// A method name declared on InAppsListener or IStoreListener is refused before any lookup,
		// so the store's callbacks can't be pressed like buttons.
		if (typeof(InAppsListener).GetMethod(name) != null || typeof(IStoreListener).GetMethod(name) != null) {
			output.WriteLine("no button: " + name + " is the store's answer");
			return;
		}
		// Picks the first public method with that name whose parameters cover all given arguments,
		// where every parameter past them is optional. For example, args ["3"] fit f(int a, bool b
		// = false), and the loop below then calls f(3, false).
		MethodInfo method = Array.Find(found[index].GetType().GetMethods(),
			m => m.Name == name && m.GetParameters().Length >= args.Length
				&& Array.TrueForAll(m.GetParameters(), p => p.Position < args.Length || p.IsOptional));
		if (method == null) {
			output.WriteLine("no method " + target);
			return;
		}
		ParameterInfo[] pars = method.GetParameters();
		object[] values = new object[pars.Length];
		for (int i = 0; i < pars.Length; i++) {
			values[i] = i >= args.Length ? pars[i].DefaultValue
				: pars[i].ParameterType.IsEnum ? Enum.Parse(pars[i].ParameterType, args[i])
				: Convert.ChangeType(args[i], pars[i].ParameterType, CultureInfo.InvariantCulture);
		}
		method.Invoke(found[index], values);
	}

	protected void show() {
		GameEngine ge = scene.engine;
		output.WriteLine("screen: " + ge.guiController.getCurrentScreen());
		foreach (Text t in Engine.findAll<Text>()) {
			if (t.text != string.Empty) {
				output.WriteLine("  " + t.name + ": " + t.text);
			}
		}
		output.WriteLine("stars: " + ge.playerVals.getTotalCoins());
		output.WriteLine("score: " + ge.getEnvironment().getScore());
		foreach (Ball b in ge.getEnvironment().currentBalls) {
			if (b != null) {
				output.WriteLine("  ball " + b.currentState + " " + b.transform.position);
			}
		}
	}
}
