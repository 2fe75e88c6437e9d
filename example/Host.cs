// Small helpers the host's scene builders and commands share: finding objects by name, the blank
// placeholder routine for references a builder leaves unset, and the text and player commands.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Host
{
	/// <summary>The active object of that name that is on screen: the last one made, as it is the one on top,
	/// or with "NAME#N" the N-th of that name (rows of a list share one name).</summary>
	public static GameObject Find(string name)
	{
		int nth = 0, mark = name.LastIndexOf('#');
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out nth)) name = name.Substring(0, mark);
		GameObject found = null;
		int count = 0;
		foreach (var t in Resources.FindObjectsOfTypeAll<Transform>())
			if (t && t.name == name && t.gameObject.activeInHierarchy && OnScreen(t))
			{
				found = t.gameObject;
				if (++count == nth) break;
			}
		return count < nth ? null : found;
	}

	/// <summary>Any object of that name made so far, active or not (for wiring one area's objects to another's).</summary>
	public static GameObject Named(string name)
	{
		GameObject found = null;
		foreach (var t in Resources.FindObjectsOfTypeAll<Transform>())
			if (t && t.name == name) found = t.gameObject;
		return found;
	}

	/// <summary>A new object with these components, under parent (kept inactive when active is false).</summary>
	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (!active) go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>A UI text object named name, showing text.</summary>
	public static Text Label(string name, Transform parent, string text = "")
	{
		var t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button named name whose click calls act, as the Inspector's OnClick list would.</summary>
	public static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction act = null, bool active = true)
	{
		var b = Add<Button>(name, parent, active);
		if (act != null) b.onClick.AddListener(act);
		return b;
	}

	static Transform placeholders;

	/// <summary>Runs a scene builder, then gives every serialized reference its new components left unset a blank placeholder.</summary>
	public static void Build(Action build)
	{
		var before = new HashSet<MonoBehaviour>(Resources.FindObjectsOfTypeAll<MonoBehaviour>());
		build();
		placeholders = null;
		foreach (var c in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
			if (!before.Contains(c)) Fill(c);
	}

	public static void Fill(object o)
	{
		for (var type = o.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject); type = type.BaseType)
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
				var v = f.GetValue(o) as UnityEngine.Object;
				if (v == null) f.SetValue(o, Placeholder(f.FieldType, f.Name));
			}
	}

	static UnityEngine.Object Placeholder(Type type, string name)
	{
		if (placeholders == null) placeholders = Make("~placeholders", null, false).transform;
		if (type == typeof(GameObject)) return Make(name, placeholders);
		if (type == typeof(Transform)) return Make(name, placeholders).transform;
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.IsAbstract) return null;
			return Make(name, placeholders).AddComponent(type);
		}
		if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
		var obj = (UnityEngine.Object)Activator.CreateInstance(type, true);
		obj.name = name;
		return obj;
	}

	public static void MovePlayerTo(GameObject target)
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) { Console.WriteLine("error: no player in this scene"); return; }
		player.transform.position = target.transform.position;
	}

	public static void SetText(GameObject go, string text)
	{
		var slider = go.GetComponent<Slider>();
		if (slider != null) { slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture); return; }
		var input = go.GetComponentInChildren<InputField>();
		if (input != null) { input.text = text; return; }
		var t = go.GetComponentInChildren<Text>();
		if (t != null) t.text = text;
		else Console.WriteLine("error: " + go.name + " has no text");
	}

	public static string TextOf(GameObject go)
	{
		var t = go.GetComponentInChildren<Text>();
		if (t != null) return t.text;
		var tmp = go.GetComponentInChildren<TMPro.TMP_Text>();
		if (tmp != null) return tmp.text;
		var mesh = go.GetComponentInChildren<TextMesh>();
		return mesh != null ? mesh.text : null;
	}

	/// <summary>What `show` prints for an object without text: a slider's value, a toggle's state, an image's sprite, else its pose, scale, alpha and material.</summary>
	public static string StateOf(GameObject go)
	{
		var slider = go.GetComponent<Slider>();
		if (slider != null) return slider.value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
		var toggle = go.GetComponent<Toggle>();
		if (toggle != null) return toggle.isOn ? "on" : "off";
		var t = go.transform;
		var image = go.GetComponent<Image>();
		if (image != null && image.sprite != null) return "sprite " + image.sprite.name;
		string s = "pos " + V(t.position) + " rot " + V(t.eulerAngles, 360);
		if (t.localScale != Vector3.one) s += " scale " + V(t.localScale);
		var anim = go.GetComponent<Animator>();
		if (anim != null && go.GetComponent<AnimalBehaviorTest>() == null) s += anim.enabled ? " animator on" : " animator off";
		var sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null) s += " alpha " + sprite.color.a.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
		var body = go.GetComponent<Renderer>();
		if (body != null && body.sharedMaterial != null && body.sharedMaterial.name != "") s += " material " + body.sharedMaterial.name;
		// An animal's animation as text: its locomotion state and the poses and attack its animator plays.
		var a = go.GetComponent<AnimalBehaviorTest>();
		if (a != null) s += " " + a.State.ToString().Replace("ANIMAL_", "").ToLower() + (a.IsLayDown ? " lying" : "") + (a.IsSleep ? " sleeping" : "")
			+ (a.IsEat ? " eating" : "") + (a.IsRoar ? " roaring" : "") + (a.IsJump ? " jumping" : "") + (a.IsAttackAnimation ? " attacking" : "") + (a.IsAlive ? "" : " dead");
		return s;
	}

	// (x, y, z) with one decimal, no "-0.0", and angles just under 360 as 0.
	static string V(Vector3 v, float wrap = 0)
	{
		System.Func<float, string> f = x => { x = Mathf.Round(x * 10) / 10 + 0f; return (x == wrap ? 0f : x).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture); };
		return "(" + f(v.x) + ", " + f(v.y) + ", " + f(v.z) + ")";
	}

	public static void Show(string name)
	{
		if (name != null)
		{
			var go = Find(name);
			var text = go == null ? null : TextOf(go);
			Console.WriteLine(go == null ? "error: no active object " + name : name + ": " + (text ?? StateOf(go)));
			return;
		}
		var seen = new HashSet<GameObject>();
		foreach (var c in Resources.FindObjectsOfTypeAll<Component>())
			if ((c is Text || c is TMPro.TMP_Text || c is TextMesh) && c.gameObject.activeInHierarchy && OnScreen(c.transform) && seen.Add(c.gameObject))
				Console.WriteLine(c.name + ": " + TextOf(c.gameObject));
	}

	/// <summary>False under a disabled Canvas (a hidden HUD or dialog canvas), whose texts are not on screen.</summary>
	static bool OnScreen(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			var canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled) return false;
		}
		return true;
	}
}
