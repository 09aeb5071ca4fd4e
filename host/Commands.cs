// The host's typed commands: keys, button clicks, picks and entries, contacts, frames; each answered with the labels it changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
	readonly Scene _scene;

	public Commands(Scene scene) { _scene = scene; }

	// Runs one command line; returns what it prints.
	public List<string> Run(string line)
	{
		List<string> output = new List<string>();
		string[] words = Split(line);
		// Blank lines and lines starting with # return before Changes, so any label changes wait
		// for the next command's output.
		if (words.Length == 0 || words[0].StartsWith("#"))
			return output;
		try
		{
			switch (words[0])
			{
				case "frames": Frames(int.Parse(words[1])); break;
				// Input commands then run one frame so the game sees the key. A tap holds the key
				// for exactly one frame before releasing it and running another.
				case "press": Input.Press(Key(words[1])); Frames(1); break;
				case "release": Input.Release(Key(words[1])); Frames(1); break;
				case "tap": Input.Press(Key(words[1])); Frames(1); Input.Release(Key(words[1])); Frames(1); break;
				case "click": Click(words[1]); Frames(1); break;
				case "set": Set(words[1], words[2]); Frames(1); break;
				// show reads a value without running a frame.
				case "show": output.Add(words[1] + " = " + Format(Resolve(words[1]))); break;
				case "touch": Touch(words[1], words[2]); Frames(1); break;
				case "quit": PlayerLoop.Quit(); break;
				default: output.Add("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			// Methods called through reflection wrap their exceptions in
			// TargetInvocationException. Unwrapping reports the game's own exception instead. A
			// missing word surfaces here as IndexOutOfRangeException.
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.Add(line + ": " + e.GetType().Name + ": " + e.Message);
		}
		// Label changes are appended even after an error.
		output.AddRange(_scene.Changes());
		return output;
	}

	static string[] Split(string line)
	{
		List<string> words = new List<string>();
		// A double-quoted run stays one word with its quotes stripped. For example, set X.text "a
		// b" gives the words set, X.text and a b.
		foreach (string part in System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"[^\"]*\"|\\S+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value))
			words.Add(part.Trim('"'));
		return words.ToArray();
	}

	/// <summary>
	/// Case-insensitive, so "space" parses to KeyCode.Space.
	/// </summary>
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	// Frames paced to the wall clock, so that serial peers keep up.
	void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			// The deadline is taken before the frame, so only the remainder is slept. With
			// deltaTime 0.02 and a 5 ms frame it sleeps 15 ms. A frame longer than deltaTime gets
			// no sleep.
			DateTime next = DateTime.UtcNow.AddSeconds(Time.deltaTime);
			_scene.Frame();
			TimeSpan wait = next - DateTime.UtcNow;
			if (wait > TimeSpan.Zero)
				System.Threading.Thread.Sleep(wait);
		}
	}

	void Click(string path)
	{
		// The path splits at its last dot, so "main.Change_Drone" calls Change_Drone on main. Only
		// public instance methods without parameters match.
		int dot = path.LastIndexOf('.');
		object target = Resolve(path.Substring(0, dot));
		MethodInfo method = target.GetType().GetMethod(path.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
		if (method == null)
			throw new MissingMethodException(target.GetType().Name, path.Substring(dot + 1));
		method.Invoke(target, null);
	}

	void Set(string path, string value)
	{
		int dot = path.LastIndexOf('.');
		object target = Resolve(path.Substring(0, dot));
		string name = path.Substring(dot + 1);
		PropertyInfo property;
		FieldInfo field = Member(target.GetType(), name, out property);
		Type type = field != null ? field.FieldType : property.PropertyType;
		// Enums parse by name, ignoring case. Anything else converts with the invariant culture,
		// so "0.5" reads the same under any locale.
		object converted = type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null)
			field.SetValue(target, converted);
		else
			property.SetValue(target, converted, null);
	}

	// A contact of the object at path with a collider tagged tag: an object of the scene with that tag, or a new one.
	void Touch(string path, string tag)
	{
		object at = Resolve(path);
		// The path must end at a GameObject or a Component; anything else fails the cast.
		GameObject self = at as GameObject ?? ((Component)at).gameObject;
		// A new object is made only when no scene object has the tag. The tag "GameObject" sends a
		// collision and any other tag sends a trigger.
		GameObject other = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == tag) ?? new GameObject(tag) { tag = tag };
		PlayerLoop.Touch(self, other, tag == "GameObject" ? "OnCollisionEnter" : "OnTriggerEnter");
	}

	// "Type[index].field[index].member…": a part of the scene, then its fields and properties.
	public object Resolve(string path)
	{
		string[] parts = path.Split('.');
		int index;
		string name = Index(parts[0], out index);
		// Without brackets the index is -1, which selects the first part of that type.
		object current = _scene.Parts[name][Math.Max(index, 0)];
		for (int i = 1; i < parts.Length; i++)
		{
			name = Index(parts[i], out index);
			int part;
			// A bare number switches to that index among the parts listed under the current
			// object's type name.
			if (index < 0 && int.TryParse(name, out part))
			{
				current = _scene.Parts[current.GetType().Name][part];
				continue;
			}
			PropertyInfo property;
			FieldInfo field = Member(current.GetType(), name, out property);
			current = field != null ? field.GetValue(current) : property.GetValue(current, null);
			// A bracket after a member name indexes into the list or array that member holds.
			if (index >= 0)
				current = ((IList)current)[index];
		}
		return current;
	}

	// A field of the type, public or not, or else its public property; one of them must be there.
	static FieldInfo Member(Type type, string name, out PropertyInfo property)
	{
		// A field, public or not, wins over a property of the same name; properties are looked up
		// public only.
		FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		property = field == null ? type.GetProperty(name) : null;
		if (field == null && property == null)
			throw new MissingMemberException(type.Name, name);
		return field;
	}

	static string Index(string part, out int index)
	{
		index = -1;
		int open = part.IndexOf('[');
		if (open < 0)
			return part;
		// Expects the part to end with ']'. For "Motor[2]", open is 5 and one character is taken
		// from 6, giving 2.
		index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
		return part.Substring(0, open);
	}

	static string Format(object value)
	{
		// Collections other than strings format recursively as [a, b]. Floats keep at most three
		// decimals, so 1.23456 gives 1.235 and 2 gives 2.
		if (value is IEnumerable && !(value is string))
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format).ToArray()) + "]";
		return value is float ? ((float)value).ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
