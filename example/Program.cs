// The host's part, which Unity plays in the game: it loads the scene named by the first argument
// (default 0), then reads commands from standard input: wait SECONDS, key NAME,
// call OBJECT.METHOD [ARG], set OBJECT.MEMBER VALUE and get OBJECT.MEMBER.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Instance members only, public or private, so static members are never found.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main (string[] args) {
		Start (args.Length > 0 ? int.Parse (args [0]) : 0);
		string line;
		// Runs until standard input ends; an exception from one command is printed and the loop
		// goes on.
		while ((line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public static void Start (int scene) {
		Scenes.Register ();
		Engine.Load (scene);
	}

	public static void Run (string line) {
		string[] words = line.Trim ().Split (new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words [1] : "";
		if (words [0] == "wait") {
			// Time passes in fixed frames of 0.02 seconds: wait 1 runs 50 frames, and zero or a
			// negative time runs none.
			for (int i = (int)Math.Round (float.Parse (rest, CultureInfo.InvariantCulture) / 0.02f); i > 0; i--)
				Engine.Frame (0.02f);
		} else if (words [0] == "key") {
			// held is cleared at the end of each frame, so the key counts as down for one frame
			// only.
			Input.held.Add ((KeyCode)Enum.Parse (typeof(KeyCode), rest));
		} else if (words [0] == "get") {
			object value = Value (rest);
			Console.WriteLine (rest + " = " + (value is IEnumerable && !(value is string) ? string.Join (", ", ((IEnumerable)value).Cast<object> ()) : value));
		} else if (words [0] == "call" || words [0] == "set") {
			// The argument begins after the first space past the first dot: call Player.Heal 20
			// gives the path Player.Heal and the argument 20.
			int space = rest.IndexOf (' ', rest.IndexOf ('.'));
			string arg = space < 0 ? null : rest.Substring (space + 1);
			object owner;
			MemberInfo info = Member (space < 0 ? rest : rest.Substring (0, space), out owner);
			if (info is MethodInfo) {
				ParameterInfo[] parameters = ((MethodInfo)info).GetParameters ();
				object value = parameters.Length == 0 ? null : Parse (arg, parameters [0].ParameterType);
				// SendMessage runs the method on every script of that object that has it; a
				// component that is not a MonoBehaviour receives nothing this way.
				if (owner is Component)
					((Component)owner).gameObject.SendMessage (info.Name, value);
				else
					((MethodInfo)info).Invoke (owner, parameters.Length == 0 ? null : new[] { value });
			} else if (info is FieldInfo)
				((FieldInfo)info).SetValue (owner, Parse (arg, ((FieldInfo)info).FieldType));
			else
				((PropertyInfo)info).SetValue (owner, Parse (arg, ((PropertyInfo)info).PropertyType));
		} else if (words [0] != "")
			Console.WriteLine ("unknown command: " + line);
	}

	/// <summary>
	/// The value of OBJECT.MEMBER, as get prints it.
	/// </summary>
	public static object Value (string path) {
		object owner;
		MemberInfo info = Member (path, out owner);
		return info is FieldInfo ? ((FieldInfo)info).GetValue (owner) : ((PropertyInfo)info).GetValue (owner);
	}

	static MemberInfo Member (string path, out object owner) {
		int dot = path.IndexOf ('.');
		// Everything after the first dot is one member name, so only one level is reached: A.b.c
		// looks for a member called b.c.
		string member = path.Substring (dot + 1);
		owner = Owner (path.Substring (0, dot), member);
		return owner.GetType ().GetMember (member, Members) [0];
	}

	/// <summary>
	/// GameManager, ConsoliAds or Preferences for their Instance; else the first component of that
	/// GameObject that has the member, then the GameObject itself.
	/// </summary>
	static object Owner (string name, string member) {
		if (name == "GameManager")
			return GameManager.Instance;
		if (name == "ConsoliAds")
			return ConsoliAds.Instance;
		if (name == "Preferences")
			return Preferences.Instance;
		GameObject found = Find (name);
		// Every component inherits Object's name field, so get Player.name resolves on the
		// Transform, which the GameObject constructor always adds first.
		object owner = found.GetComponents<Component> ().FirstOrDefault (c => c.GetType ().GetMember (member, Members).Length > 0);
		return owner ?? found;
	}

	static GameObject Find (string name) {
		// Inactive objects are searched too; among objects with the same name, the one created
		// first wins.
		GameObject found = Engine.Objects.FirstOrDefault (o => o.name == name);
		if (found == null)
			throw new ArgumentException ("no object named " + name);
		return found;
	}

	static object Parse (string text, Type type) {
		if (type == typeof(string))
			return text;
		if (type == typeof(GameObject))
			return Find (text);
		if (typeof(Component).IsAssignableFrom (type))
			return Find (text).GetComponent (type);
		// Invariant culture, so 0.5 reads the same on every machine; Convert.ChangeType cannot
		// make an enum and throws.
		return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}
}
