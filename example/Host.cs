// The start: plays Unity's part. It loads scene 0 and turns typed commands into taps, held keys,
// contacts and time; all that happens in a job is computed by the scripts in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	public static void Main()
	{
		// Start has to come before any command: it hands Engine the scene builder, and LoadLevel
		// only marks scene 0 as pending, so the scene is built by this first Frame.
		Start();
		// Commands are read until input ends, when ReadLine gives null.
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	public static void Start()
	{
		Scenes.Install();
		Application.LoadLevel(0);
		Engine.Frame();
	}

	static void Say(string text) { Debug.Log(text); }

	static float Seconds(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Do(string line)
	{
		// Everything after '#' is dropped, and the rest splits on any whitespace (the null
		// separator array) with empty entries removed, so "wait  1.5 # pause" gives ["wait",
		// "1.5"].
		string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			if (!Command(w)) Say("unknown command or wrong arguments: " + line.Trim());
		}
		catch (FormatException)
		{
			// Only a bad number, from Seconds, int.Parse in Find or a converted argument, becomes
			// this message; other exceptions go up to the caller.
			Say("not a number in: " + line.Trim());
		}
	}

	static bool Command(string[] w)
	{
		GameObject a = null, b = null;
		// The key joins the command word with the word count, so each case also fixes its arity:
		// "press Btn Go" is "press/3", and a known word with the wrong count falls through to
		// false.
		switch (w[0] + "/" + w.Length)
		{
			case "load/2":
				int index;
				// A scene may be given by build index or by name; an unknown name gives -1, which
				// the range check then rejects.
				if (!int.TryParse(w[1], out index)) index = Array.IndexOf(Scenes.Names, w[1]);
				if (index < 0 || index >= Scenes.Names.Length) Say("no scene " + w[1]);
				else Act(() => Application.LoadLevel(index));
				return true;
			case "press/3":
			case "press/4":
				if ((a = Find(w[1])) != null) Press(a, w[2], w.Skip(3).ToArray());
				return true;
			case "key/3":
				KeyCode key;
				// Enum.TryParse also accepts a numeric string such as "999" that names no member,
				// and IsDefined rejects it.
				if (!Enum.TryParse(w[1], out key) || !Enum.IsDefined(key)) Say("no key " + w[1]);
				else
				{
					// The key is held for every frame of the run and released afterwards; Act is
					// not used because Run already runs the frames, so "key W 0.1" holds W for 5
					// frames.
					Engine.held.Add(key);
					Engine.Run(Seconds(w[2]));
					Engine.held.Remove(key);
				}
				return true;
			case "wait/2":
				Engine.Run(Seconds(w[1]));
				return true;
			case "touch/3":
			case "touch/4":
				// An optional fourth word is the collision speed, or 0 when it is missing; if
				// either object is not found, Find has already said so and nothing happens.
				if ((a = Find(w[1])) != null && (b = Find(w[2])) != null) Act(() => Engine.Touch(a, b, w.Length > 3 ? Seconds(w[3]) : 0f));
				return true;
			case "part/3":
				if ((a = Find(w[1])) != null && (b = Find(w[2])) != null) Act(() => Engine.Part(a, b));
				return true;
			case "select/3":
				if ((a = Find(w[1])) == null) return true;
				UIPopupList list = a.GetComponent<UIPopupList>();
				// Only an item the list offers can be chosen; setting value runs the list's change
				// handlers inside the Act frame.
				if (list == null || !list.items.Contains(w[2])) Say(w[1] + " offers no item " + w[2]);
				else Act(() => list.value = w[2]);
				return true;
			case "show/2":
				if ((a = Find(w[1])) != null) Show(a);
				return true;
			case "prefs/1":
				foreach (KeyValuePair<string, object> pref in Engine.Prefs) Say(pref.Key + " = " + pref.Value);
				return true;
		}
		return false;
	}

	// The action happens in a frame, which then runs to its end.
	static void Act(Action action)
	{
		action();
		Engine.Frame();
	}

	// "Name" is the first active object of that name, "Name#2" the second; an inactive one is
	// named only when no active one is left.
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		// "Ball#2" gives nth 2; a suffix that is not a number throws FormatException, which Do
		// reports.
		int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		var all = Engine.Objects.Where(o => o.name == parts[0]).ToList();
		// Active objects are counted first, then inactive ones: with two active and one inactive
		// "Ball", "Ball#3" is the inactive one. nth 0 or below skips nothing, so it gives the
		// first.
		GameObject found = all.Where(o => o.activeInHierarchy).Concat(all.Where(o => !o.activeInHierarchy)).Skip(nth - 1).FirstOrDefault();
		if (found == null) Say("no object " + name);
		return found;
	}

	// A tap: the first script on the object or up its parents with that public method.
	static void Press(GameObject target, string method, string[] args)
	{
		Button button = target.GetComponent<Button>();
		if (!target.activeInHierarchy) { Say(target.name + " is not active"); return; }
		if (button != null && !button.interactable) { Say(target.name + " is not interactable"); return; }
		// The search walks from the object up through its parents, and within one object it goes
		// in component order.
		for (Transform t = target.transform; t != null; t = t.parent)
			foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
			{
				// GetMethods lists public methods, inherited and static ones included; if several
				// have the same name and count, the first listed wins.
				MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				object[] values = m.GetParameters().Select((p, i) => Value(p.ParameterType, args[i])).ToArray();
				// A GameObject argument that was not found comes back as null, and the tap is
				// dropped; Find has already reported it.
				if (values.Contains(null)) return;
				Act(() =>
				{
					// An exception thrown by the method arrives wrapped in
					// TargetInvocationException; its inner exception is printed, so the frame
					// still runs to its end.
					try { m.Invoke(script, values); }
					catch (TargetInvocationException e) { Say(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
				});
				return;
			}
		Say("no script on " + target.name + " has " + method + " for " + args.Length + " argument(s)");
	}

	static object Value(Type type, string text)
	{
		if (type == typeof(GameObject)) return Find(text);
		// Conversion uses the invariant culture, so "1.5" always parses with a dot.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject go)
	{
		Say(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position);
		// Members declared on these engine base classes are skipped, so only the component's own
		// members are listed.
		var engine = new[] { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var values = new List<string>();
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => !engine.Contains(m.DeclaringType)))
			{
				var f = m as FieldInfo;
				var p = m as PropertyInfo;
				// Only fields and properties without index parameters get a type; methods, events
				// and indexers get null and are skipped.
				Type type = f != null ? f.FieldType : p != null && p.GetIndexParameters().Length == 0 ? p.PropertyType : null;
				if (type == null || !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3) || typeof(Object).IsAssignableFrom(type))) continue;
				object v = f != null ? f.GetValue(c) : p.GetValue(c);
				var o = v as Object;
				// Engine objects print by name, floats with at most three decimals (1.23456 gives
				// "1.235"), and a null value as "null".
				values.Add(m.Name + "=" + (o != null ? o.name : v is float ? ((float)v).ToString("0.###", CultureInfo.InvariantCulture) : v ?? "null"));
			}
			// A component type that overrides ToString itself, such as Animator listing its
			// parameters, also gets that text added.
			if (c.GetType().GetMethod("ToString").DeclaringType == c.GetType()) values.Add(c.ToString());
			Say("  " + c.GetType().Name + ": " + string.Join(" ", values));
		}
	}
}
