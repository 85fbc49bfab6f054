// The host's part, as the Unity player does it: it registers the scene builders, loads a scene and
// drives it with typed commands that stand for clicks, sliders and physics contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	/// <summary>
	/// Each name is the key that Main's argument must match. Both title names share one builder,
	/// and each lambda fixes the game type it passes.
	/// </summary>
	public static void RegisterScenes() {
		Engine.Register("Pocket Soccer Title", () => Scenes.GameTitle(GameOptionsManager.GameType.Soccer));
		Engine.Register("Pocket Soccer Main", Scenes.SoccerMain);
		Engine.Register("Tiny Fighters Title", () => Scenes.GameTitle(GameOptionsManager.GameType.Fighting));
		Engine.Register("Tiny Fighters Main", Scenes.FightingMain);
		Engine.Register("Jetmania Title", Scenes.JetmaniaTitle);
		Engine.Register("Jetmania Main", Scenes.JetmaniaMain);
		Engine.Register("Wrestling Main", Scenes.WrestlingMain);
		Engine.Register("Volleyball", Scenes.Volleyball);
		Engine.Register("Sandbox", Scenes.Sandbox);
	}

	/// <summary>Runs one command line, then one frame.</summary>
	public static void Execute(string line) {
		// Tokens are quoted runs or runs of non-space, with the quotes stripped, so show "Options
		// Panel" yields two words and keeps the space inside the name.
		string[] words = Regex.Matches(line.Trim(), "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		// Blank lines and lines starting with # return before Engine.Frame, so they take no frame.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0]) {
			// Each when guard sends a wrong word count to default, so "wait" alone prints Unknown
			// command.
			case "wait" when words.Length == 2:
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "send" when words.Length >= 3:
				Send(words[1], words[2], words.Length > 3 ? words[3] : null);
				break;
			case "click":
				Input.mouseUp = true;
				break;
			// A bare show lists the scene name and every UILabel and TextMeshPro text. With a name
			// it goes to Show, and any words after the name are ignored.
			case "show" when words.Length == 1:
				Console.WriteLine("Scene: " + Application.loadedLevelName);
				foreach (UILabel label in Object.FindObjectsOfType<UILabel>()) Console.WriteLine(label.name + ": " + label.text);
				foreach (TMPro.TextMeshPro text in Object.FindObjectsOfType<TMPro.TextMeshPro>()) Console.WriteLine(text.name + ": " + text.text);
				break;
			case "show":
				Show(words[1]);
				break;
			case "set" when words.Length == 4:
				Set(words[1], words[2], words[3]);
				break;
			// Unknown commands return early, so no frame runs for them.
			default:
				Console.WriteLine("Unknown command: " + line.Trim());
				return;
		}
		// Only a recognised command that did not throw gets here. A parse error thrown above
		// propagates to Main and skips this frame.
		Engine.Frame();
	}

	static void Send(string objectName, string method, string arg) {
		GameObject go = GameObject.Find(objectName);
		// The object must be found and active in its hierarchy, or nothing is sent.
		if (!go || !go.activeInHierarchy) {
			Console.WriteLine("No active object named " + objectName);
			return;
		}
		// The parameter type comes from the first component whose type Engine.FindMethod resolves
		// for the name. If no component has it, or the method takes no parameters, the argument is
		// dropped and null is sent.
		MethodInfo m = go.GetComponents<Component>().Select(c => Engine.FindMethod(c.GetType(), method)).FirstOrDefault(x => x != null);
		ParameterInfo p = m?.GetParameters().FirstOrDefault();
		// ARG is converted only when both it and a parameter exist, so extra text for a
		// parameterless method is ignored.
		go.SendMessage(method, arg == null || p == null ? null : Argument(go, p.ParameterType, arg));
	}

	/// <summary>ARG as the type the method takes: a number, true or false, a text, or the named object,
	/// its component, or a contact with it.</summary>
	static object Argument(GameObject self, Type type, string arg) {
		// Plain values are parsed before any lookup, so a string parameter never names an object.
		// Numbers use the invariant culture, so 0.5 parses but 0,5 does not.
		if (type == typeof(string)) return arg;
		if (type == typeof(bool)) return bool.Parse(arg);
		if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
		if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
		GameObject other = GameObject.Find(arg);
		// A missing object throws ArgumentException, which Main prints before reading the next
		// line.
		if (!other) throw new ArgumentException("No object named " + arg);
		if (type == typeof(GameObject)) return other;
		// Relative velocity is the other object's velocity minus self's, with zero for an object
		// without a rigidbody: self moving (2,0) and other (-1,0) gives (-3,0).
		if (type == typeof(Collision2D)) {
			Vector2 velocity = Velocity2D(other) - Velocity2D(self);
			return new Collision2D { gameObject = other, collider = other.GetComponent<Collider2D>(), relativeVelocity = velocity };
		}
		if (type == typeof(Collision)) {
			Vector3 velocity = Velocity(other) - Velocity(self);
			// The 3D contact holds exactly one point, at the other object's position.
			ContactPoint[] contacts = { new ContactPoint { point = other.transform.position } };
			return new Collision { gameObject = other, collider = other.GetComponent<Collider>(), relativeVelocity = velocity, contacts = contacts };
		}
		// Any other type gets the other object's first component assignable to it, or null when
		// there is none.
		return other.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
	}

	/// <summary>What the physics engine or a widget does: sets a public field or property of the
	/// object's component, e.g. Rigidbody2D.rotation, to VALUE as send's ARG, or to X,Y or X,Y,Z.</summary>
	static void Set(string objectName, string member, string value) {
		GameObject go = GameObject.Find(objectName);
		// MEMBER must be exactly Component.member. The component is matched by the short name of
		// its own type, so a base type's name does not match.
		string[] names = member.Split('.');
		Component c = go ? go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == names[0]) : null;
		// Among public instance members with that name, the first one that is a field or a
		// writable property is used.
		MemberInfo m = names.Length == 2 && c ? c.GetType().GetMember(names[1], BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(x => x is FieldInfo || x is PropertyInfo p && p.CanWrite) : null;
		// A null go also leaves c null, so the checks run in this order: missing object, then
		// missing component, then missing member.
		if (!go) Console.WriteLine("No object named " + objectName);
		else if (!c) Console.WriteLine(objectName + " has no component " + names[0]);
		else if (m == null) Console.WriteLine("No public field or settable property " + member);
		else if (m is FieldInfo f) f.SetValue(c, Value(go, f.FieldType, value));
		else ((PropertyInfo)m).SetValue(c, Value(go, ((PropertyInfo)m).PropertyType, value));
	}

	static object Value(GameObject self, Type type, string value) {
		// Anything other than a vector, including a component-typed field, is converted the same
		// way as send's argument.
		if (type != typeof(Vector2) && type != typeof(Vector3)) return Argument(self, type, value);
		float[] xyz = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		// The count must match the type, so 1,2 given for a Vector3 throws FormatException, which
		// Main prints.
		if (xyz.Length != (type == typeof(Vector2) ? 2 : 3)) throw new FormatException("Not a " + type.Name + ": " + value);
		return type == typeof(Vector2) ? new Vector2(xyz[0], xyz[1]) : (object)new Vector3(xyz[0], xyz[1], xyz[2]);
	}

	/// <summary>
	/// Zero when there is no Rigidbody2D, so a contact with an object without one counts only
	/// self's velocity.
	/// </summary>
	static Vector2 Velocity2D(GameObject go) => go.GetComponent<Rigidbody2D>() ? go.GetComponent<Rigidbody2D>().velocity : Vector2.zero;

	static Vector3 Velocity(GameObject go) => go.GetComponent<Rigidbody>() ? go.GetComponent<Rigidbody>().velocity : Vector3.zero;

	static void Show(string objectName) {
		GameObject go = GameObject.Find(objectName);
		if (!go) {
			Console.WriteLine("No object named " + objectName);
			return;
		}
		Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, tag {go.tag}, layer {go.layer}, position {go.transform.position}, scale {go.transform.localScale}");
		// Transform is skipped because the header line already shows position and scale.
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) {
			IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(f => f.Name + "=" + Text(f.GetValue(c)));
			// Properties declared on Component or Object, such as name and gameObject, are left
			// out. Those declared by subclasses are kept.
			IEnumerable<string> properties = c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.CanRead && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object))
				.Select(p => p.Name + "=" + Text(p.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", fields.Concat(properties)));
		}
	}

	static string Text(object value) {
		switch (value) {
			case null: return "null";
			// Unity objects print by name, and the overloaded bool makes a destroyed object print
			// null. This case precedes IEnumerable, so an enumerable Transform prints its name
			// rather than its children.
			case Object o: return o ? o.name : "null";
			// Strings are quoted here, before the IEnumerable case, so they are not listed
			// character by character.
			case string s: return "\"" + s + "\"";
			case Delegate d: return d.Method.Name;
			case KeyValuePair<string, bool> flag: return flag.Key + "=" + flag.Value;
			// Elements are formatted recursively, so an array of sprites prints as [Hair A, Hair
			// B].
			case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
			// G6 keeps six significant digits, so 1234567f prints as 1.23457E+06.
			case float f: return f.ToString("G6", CultureInfo.InvariantCulture);
			default: return value.ToString();
		}
	}

	public static int Main(string[] args) {
		RegisterScenes();
		// Only exactly one argument naming a registered scene is accepted; anything else returns
		// exit code 1.
		if (args.Length != 1 || !Engine.HasScene(args[0])) {
			Console.WriteLine("Unknown scene: " + (args.Length > 0 ? args[0] : "(none)"));
			return 1;
		}
		Engine.Load(args[0]);
		// One frame runs after loading, before any command is read.
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Lines are read until standard input ends. Format and argument errors are printed and
			// the loop goes on, while any other exception ends the program.
			try {
				Execute(line);
			} catch (Exception e) when (e is FormatException || e is ArgumentException) {
				Console.WriteLine(e.Message);
			}
		}
		return 0;
	}
}
