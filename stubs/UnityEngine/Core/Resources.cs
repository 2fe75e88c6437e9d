// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (host-registered assets, else Resources/<path>.json beside the build).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = Make(type);
			if (so != null) Wake(so);
			return so;
		}
		internal static ScriptableObject Make(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			ScriptableObject so;
			try { so = (ScriptableObject)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Msg.Report(e, type.Name + ".ctor"); return null; }
			Cloner.ApplyDefaults(so, 0);
			EngineHost.assets.Add(so);
			return so;
		}
		internal static void Wake(ScriptableObject so) { Msg.Call(so, "Awake"); Msg.Call(so, "OnEnable"); }
	}

	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text ?? ""; }
		public override string ToString() { return _text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly string[] textExt = { ".json", ".txt", ".csv", ".bytes", ".xml", ".html", ".yaml" };

		static string Norm(string p) { return (p ?? "").Replace('\\', '/').Trim('/'); }
		static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// Host API: makes obj what Load(path) returns. A GameObject becomes a prefab asset (see EngineHost.MakePrefab).
		public static void Register(string path, Object obj)
		{
			if (obj is GameObject go) EngineHost.MakePrefab(go);
			else if (!(obj is Component) && !EngineHost.assets.Contains(obj)) EngineHost.assets.Add(obj);
			registry[Norm(path)] = obj;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Norm(path);
			Type want = systemTypeInstance ?? typeof(Object);
			if (!registry.TryGetValue(path, out var obj) || !obj || !(want.IsInstanceOfType(obj) || obj is GameObject))
			{
				var f = FromFile(path, want);
				if (f != null) obj = f;
				// A TextAsset is never cached, so each Load of a text file reads the file again
				// and returns a new object, while Unity returns the same loaded asset on repeated
				// loads.
				if (f != null && !(f is TextAsset)) registry[path] = f;
			}
			if (obj is GameObject go && typeof(Component).IsAssignableFrom(want)) return go.GetComponent(want);
			return want.IsInstanceOfType(obj) ? obj : null;
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Array.ConvertAll(FindObjectsOfTypeAll(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfTypeAll(Type type) { return EngineHost.FindAll(type, true, true, false).ToArray(); }

		// ---- Resources/<path>.json: {"type": "ClassName", field: value, ...} ----
		static Object FromFile(string path, Type want)
		{
			foreach (var ext in textExt)
			{
				string file = Path.Combine(Dir, path + ext);
				if (!File.Exists(file)) continue;
				string text = File.ReadAllText(file);
				if (ext != ".json" || want == typeof(TextAsset)) return new TextAsset(text) { name = Path.GetFileName(path) };
				try
				{
					using (var doc = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
					{
						var root = doc.RootElement;
						if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out var tp)) return new TextAsset(text) { name = Path.GetFileName(path) };
						var so = FromJson(root, FindType(tp.GetString()));
						if (so != null && so._name.Length == 0) so._name = Path.GetFileName(path);
						return so;
					}
				}
				catch (Exception e) when (!(e is OutOfMemoryException))
				{
					Debug.LogError("Resources.Load(\"" + path + "\"): " + e.Message);
					return null;
				}
			}
			return null;
		}

		static ScriptableObject FromJson(JsonElement el, Type t)
		{
			var so = ScriptableObject.Make(t);
			if (so == null) { Debug.LogError("Resources: no ScriptableObject class " + (el.TryGetProperty("type", out var tp) ? tp.ToString() : "?")); return null; }
			Fill(so, el, true);
			ScriptableObject.Wake(so);
			return so;
		}

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (types.TryGetValue(name, out var t)) return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				Type[] all;
				try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
				foreach (var k in all)
					if (k != null && (k.FullName == name || k.Name == name) && (t == null || typeof(Object).IsAssignableFrom(k))) t = k;
			}
			return types[name] = t;
		}

		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static void Fill(object obj, JsonElement el, bool top)
		{
			Type t = obj.GetType();
			foreach (var p in el.EnumerateObject())
			{
				// A field is found by exact name, then case-insensitively, then in base classes,
				// and any instance field is set whether public or private; writable properties are
				// set too. Unity's serializer restores only public or [SerializeField] fields and
				// never properties.
				var f = t.GetField(p.Name, F) ?? t.GetField(p.Name, F | BindingFlags.IgnoreCase) ?? Inherited(t, p.Name);
				if (f != null && !f.IsStatic && !f.IsLiteral) { f.SetValue(obj, Convert(p.Value, f.FieldType)); continue; }
				if (top && p.Name == "type") continue;
				var pr = t.GetProperty(p.Name, F | BindingFlags.IgnoreCase);
				if (pr != null && pr.CanWrite && pr.GetIndexParameters().Length == 0) pr.SetValue(obj, Convert(p.Value, pr.PropertyType));
			}
		}
		static FieldInfo Inherited(Type t, string n)
		{
			for (var k = t.BaseType; k != null; k = k.BaseType)
			{
				var f = k.GetField(n, F | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
				if (f != null) return f;
			}
			return null;
		}

		internal static object Convert(JsonElement v, Type t)
		{
			var u = Nullable.GetUnderlyingType(t);
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType && u == null ? Activator.CreateInstance(t) : null;
			if (u != null) t = u;
			var ci = CultureInfo.InvariantCulture;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				if (t == typeof(char)) return v.GetString()[0];
				double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), ci) : v.GetDouble();
				if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return System.Convert.ChangeType(d, t, ci);
				return System.Convert.ChangeType(Math.Round(d), t, ci);
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("type", out var tp)) return FromJson(v, FindType(tp.GetString()));
				if (v.ValueKind != JsonValueKind.String) return null;
				var o = Load(v.GetString(), typeof(Component).IsAssignableFrom(t) ? t : typeof(Object));
				return t.IsInstanceOfType(o) ? o : null;
			}
			if (t.IsArray)
			{
				var et = t.GetElementType();
				var items = new List<object>();
				foreach (var x in v.EnumerateArray()) items.Add(Convert(x, et));
				var a = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in v.EnumerateArray()) l.Add(Convert(x, t.GetGenericArguments()[0]));
				return l;
			}
			object inst = t.IsValueType ? Activator.CreateInstance(t) : Cloner.New(t);
			if (inst == null) return null;
			if (v.ValueKind == JsonValueKind.Array && t.IsValueType)
			{
				var fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
				int i = 0;
				foreach (var x in v.EnumerateArray()) if (i < fs.Length) fs[i].SetValue(inst, Convert(x, fs[i++].FieldType));
				return inst;
			}
			Cloner.ApplyDefaults(inst, 1);
			if (v.ValueKind == JsonValueKind.Object) Fill(inst, v, false);
			return inst;
		}
	}
}
