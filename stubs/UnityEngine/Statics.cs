// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Application, Debug, PlayerPrefs, JsonUtility, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)(Engine.Clock - Engine.loadClock);
        /// <summary>
        /// Returns the same value as time here, unlike Unity, where it counts real seconds since
        /// startup regardless of time scale.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public enum KeyCode
    {
        None = 0, Escape = 27,
        UpArrow = 273, RightArrow = 275, LeftArrow,
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// True on every frame the key is held, the same as GetKey, unlike Unity, which reports it
        /// only on the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetButtonDown(string buttonName) => Engine.buttons.Contains(buttonName);
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, while Unity's Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag for Engine, unlike Unity's Quit, which closes the application.
        /// </summary>
        public static void Quit() => Engine.quitRequested = true;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                uint h = 2166136261;
                foreach (char c in Environment.MachineName) h = (h ^ c) * 16777619;
                return "device-" + h.ToString("x8");
            }
        }
    }

    public static class Debug
    {
        public static List<string> Lines = new List<string>();
        static void Write(string line) { Console.WriteLine(line); Lines.Add(line); }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors are plain console lines with a text prefix, also kept in Lines,
        /// unlike Unity's separate log types.
        /// </summary>
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in a tab-separated text file that is read on first access and written only
        /// by Save, unlike Unity, which keeps them in platform storage and also saves them on quit.
        /// </summary>
        static Dictionary<string, object> data;

        static string FilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "idle-tycoon");
                return Path.Combine(dir, "prefs.txt");
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                var path = FilePath;
                if (!File.Exists(path)) return data;
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    data[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                        : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return data;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) => Data.Remove(key);
        public static void DeleteAll() => Data.Clear();
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value ?? "";

        public static void Save()
        {
            if (data == null) return;
            var sb = new StringBuilder();
            foreach (var kv in data)
            {
                string tag = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(tag).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            var path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }

        internal static void Drop() => data = null;
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            Overwrite(objectToOverwrite, doc.RootElement);
        }

        static void Overwrite(object target, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Engine.SerializedFields(target.GetType()))
                if (e.TryGetProperty(f.Name, out var p) && Read(p, f.FieldType, f.GetValue(target), out var v))
                    f.SetValue(target, v);
        }

        static bool Read(JsonElement e, Type t, object current, out object value)
        {
            value = current;
            if (typeof(Object).IsAssignableFrom(t)) return false;
            if (e.ValueKind == JsonValueKind.Null) { value = null; return !t.IsValueType; }
            if (t == typeof(string)) { value = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(); return true; }
            if (t == typeof(bool))
            {
                if (e.ValueKind == JsonValueKind.Number) value = e.GetDouble() != 0;
                else if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) value = e.GetBoolean();
                else return false;
                return true;
            }
            if (t.IsEnum)
            {
                value = e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
                return true;
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (e.ValueKind != JsonValueKind.Number) return false;
                value = t == typeof(long) && e.TryGetInt64(out var l) ? l : Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
                return true;
            }
            bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || isList)
            {
                if (e.ValueKind != JsonValueKind.Array) return false;
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var old = current as IList;
                var items = new List<object>();
                int i = 0;
                foreach (var item in e.EnumerateArray())
                {
                    var prev = old != null && i < old.Count ? old[i] : null;
                    items.Add(Read(item, et, prev, out var v) ? v : prev ?? (et.IsValueType ? Activator.CreateInstance(et) : null));
                    i++;
                }
                IList result = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (i = 0; i < items.Count; i++) if (t.IsArray) result[i] = items[i]; else result.Add(items[i]);
                value = result;
                return true;
            }
            if (e.ValueKind != JsonValueKind.Object)
            {
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    var pt = m.Name == "op_Implicit" && m.ReturnType == t ? m.GetParameters()[0].ParameterType : null;
                    if (pt != null && (pt.IsPrimitive || pt == typeof(string)) && Read(e, pt, null, out var raw) && raw != null)
                    {
                        value = m.Invoke(null, new[] { raw });
                        return true;
                    }
                }
                return false;
            }
            var target = current ?? Activator.CreateInstance(t, true);
            Overwrite(target, e);
            value = target;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;
        /// <summary>
        /// Takes one type only, unlike Unity's attribute, which also has constructors for two and
        /// three types.
        /// </summary>
        public RequireComponent(Type type) { types = new[] { type }; }
    }
}
