// Stand-in for UnityEngine's static services: Time, Input, Application, PlayerPrefs, JsonUtility,
// Debug, Gizmos, Screen, QualitySettings, Cursor, Resources, coroutine yields and the enums the
// scripts name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        internal static float unscaledTime { get; set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount { get; set; }

        internal static void Reset()
        {
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }
    }

    public enum KeyCode
    {
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        F4
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> tapped = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static string[] joysticks = new string[0];
        static HashSet<string> previous = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        internal static void Reset()
        {
            held.Clear();
            tapped.Clear();
            axes.Clear();
            joysticks = new string[0];
            previous.Clear();
            now.Clear();
            down.Clear();
        }

        internal static void BeginFrame()
        {
            now = new HashSet<string>(held.Concat(tapped));
            down = new HashSet<string>(now.Where(k => !previous.Contains(k)).Concat(tapped));
            tapped.Clear();
        }

        internal static void EndFrame()
        {
            previous = now;
        }

        public static bool GetButton(string buttonName)
        {
            // A button name the scripts never set up simply reads as not pressed here, whereas
            // Unity throws an ArgumentException for a button that is not defined in the Input
            // Manager.
            return now.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        public static bool GetMouseButton(int button)
        {
            return now.Contains("mouse " + button);
        }

        public static float GetAxis(string axisName)
        {
            // An axis with no entry reads as 0 here, whereas Unity throws an ArgumentException for
            // an axis that is not defined in the Input Manager.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            // This gives the same value as GetAxis, so any value stored in the axes table comes
            // back unchanged by both calls, whereas Unity's GetAxisRaw skips the smoothing that
            // GetAxis applies to keyboard and joystick input.
            return GetAxis(axisName);
        }

        public static bool anyKey { get { return now.Count > 0; } }

        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static string[] GetJoystickNames()
        {
            return (string[])joysticks.Clone();
        }
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        public static void Quit()
        {
            // This only sets World.quitRequested, whereas Unity closes the running player.
            World.quitRequested = true;
        }
    }

    /// <summary>Keeps the prefs in memory and in one file of the data folder, written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store = new Store();

        internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        static void Remove(string key)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            store.ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            store.floats[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return store.floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            store.strings[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return store.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
        }
    }

    /// <summary>Unity's serialization rules, shared by JsonUtility and Instantiate.</summary>
    internal static class Serialization
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true);
        }

        static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface)
            {
                return false;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>As Unity's serializer leaves them: no null string, list, array or serializable class.</summary>
        internal static void FillNulls(object obj, int depth)
        {
            if (obj == null || depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                Type t = f.FieldType;
                if (value != null)
                {
                    if (!t.IsValueType && !(value is Object) && !(value is string) && !(value is IEnumerable))
                    {
                        FillNulls(value, depth + 1);
                    }
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(obj, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType)
                {
                    object made = Activator.CreateInstance(t, true);
                    FillNulls(made, depth + 1);
                    f.SetValue(obj, made);
                }
            }
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type level = t; level != null && level != typeof(object) && level != typeof(ValueType); level = level.BaseType)
            {
                fields.InsertRange(0, level.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(IsSerialized));
            }
            return fields;
        }
    }

    public static class JsonUtility
    {
        sealed class UnityContract : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> properties = new List<JsonProperty>();
                foreach (FieldInfo f in Serialization.Fields(type))
                {
                    JsonProperty p = CreateProperty(f, MemberSerialization.Fields);
                    p.PropertyName = f.Name;
                    p.Readable = true;
                    p.Writable = true;
                    p.Ignored = false;
                    if (f.FieldType == typeof(string))
                    {
                        p.ValueProvider = new EmptyForNull(p.ValueProvider);
                    }
                    properties.Add(p);
                }
                return properties;
            }
        }

        sealed class EmptyForNull : IValueProvider
        {
            readonly IValueProvider inner;

            public EmptyForNull(IValueProvider inner)
            {
                this.inner = inner;
            }

            public void SetValue(object target, object value)
            {
                inner.SetValue(target, value ?? "");
            }

            public object GetValue(object target)
            {
                return inner.GetValue(target) ?? "";
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContract(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            T result = JsonConvert.DeserializeObject<T>(json, settings);
            Serialization.FillNulls(result, 0);
            return result;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            World.Log(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            World.Log("Warning: " + message);
        }

        public static void LogError(object message)
        {
            World.Log("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            World.Log("Exception: " + exception);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// This draws nothing, whereas Unity draws a wireframe sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        internal static bool fullScreen;
        public static Resolution[] resolutions { get; internal set; } = new Resolution[0];
        public static Resolution currentResolution { get; internal set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // currentResolution always takes the requested size here, even when windowed, whereas
            // Unity reports the desktop resolution for currentResolution when the player runs in a
            // window.
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        internal static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            // applyExpensiveChanges is ignored and only the index is recorded, whereas Unity
            // switches the quality settings and may apply costly changes such as anti-aliasing.
            level = index;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation comes back already finished, so a coroutine that yields on it does not
            // wait, whereas Unity unloads the assets over later frames.
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// This class derives from nothing here, whereas Unity's WaitForSecondsRealtime is a
    /// CustomYieldInstruction, and so an IEnumerator.
    /// </summary>
    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Routine routine;

        internal Coroutine(Routine routine)
        {
            this.routine = routine;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Finish()
        {
            isDone = true;
            progress = 1f;
        }
    }
}
