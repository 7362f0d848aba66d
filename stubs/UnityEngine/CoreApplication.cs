// Stand-in for UnityEngine's Application, Debug, PlayerPrefs and JsonUtility: not the engine.
// Storage is real: files under Application.persistentDataPath, which a setting can point elsewhere.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Unity's enum also has Low = 0 and Normal = 2, which this stub leaves out.
    /// </summary>
    public enum ThreadPriority
    {
        BelowNormal = 1,
        High = 4
    }

    public static class Application
    {
        static string dataPath;

        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
        /// <summary>
        /// Always false here, whereas Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>Stand-in-only: set once Quit() is called; the example's loop ends on it.</summary>
        public static bool quitRequested { get; set; }

        /// <summary>
        /// The folder for saves and preferences: the PERSISTENT_DATA_PATH environment variable, or
        /// the user's local data folder. Stand-in-only setter for the tests.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(dataPath))
                    {
                        dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CastleLibrary");
                    }
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        /// <summary>
        /// Unity closes the running player here; this stub only sets quitRequested and returns.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        /// <summary>Stand-in-only: every line logged, errors and warnings prefixed, for the tests.</summary>
        public static readonly List<string> lines = new List<string>();

        static void Write(string prefix, object message, TextWriter to)
        {
            string line = prefix + message;
            lock (lines)
            {
                lines.Add(line);
            }
            to.WriteLine(line);
        }

        /// <summary>
        /// context is ignored here; in Unity it picks the object the editor console highlights when
        /// the message is selected.
        /// </summary>
        public static void Log(object message, Object context = null)
        {
            Write("", message, Console.Out);
        }

        public static void LogWarning(object message, Object context = null)
        {
            Write("Warning: ", message, Console.Error);
        }

        public static void LogError(object message, Object context = null)
        {
            Write("Error: ", message, Console.Error);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception, Console.Error);
        }

        /// <summary>
        /// Both draw methods are empty here; Unity draws the line in the Scene view for duration
        /// seconds.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0)
        {
        }
    }

    /// <summary>
    /// Keys kept in memory and written to persistentDataPath/playerprefs.json on Save().
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (values == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Only this call writes the file; Unity also writes its preferences out when the
        /// application quits, which this stub never does.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(loadedFrom ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>
    /// Writes and reads the public and [SerializeField] fields of the game's classes, handing on to
    /// System.Text.Json. Engine base-class state is left out; object references are not written.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return FieldsNode(obj, obj.GetType()).ToJsonString();
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            FromNode(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
        }

        static JsonNode ToNode(object value, Type type)
        {
            if (value == null || value is Object)
            {
                return null;
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            if (value is string || type.IsPrimitive)
            {
                return JsonSerializer.SerializeToNode(value, type);
            }
            if (value is IList list)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                JsonArray array = new JsonArray();
                foreach (object item in list)
                {
                    array.Add(ToNode(item, element));
                }
                return array;
            }
            return FieldsNode(value, type);
        }

        static JsonObject FieldsNode(object value, Type type)
        {
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in Fields(type))
            {
                o[f.Name] = ToNode(f.GetValue(value), f.FieldType);
            }
            return o;
        }

        static object FromNode(JsonNode node, Type type, object existing)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }
            if (type == typeof(string) || type.IsPrimitive)
            {
                return node.Deserialize(type);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = node.AsArray().Select(n => FromNode(n, element, null)).ToList();
                IList result = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray)
                    {
                        result[i] = items[i];
                    }
                    else
                    {
                        result.Add(items[i]);
                    }
                }
                return result;
            }
            object target = existing ?? Activator.CreateInstance(type, true);
            JsonObject o = node.AsObject();
            foreach (FieldInfo f in Fields(type))
            {
                if (o.TryGetPropertyValue(f.Name, out JsonNode value) && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(target, FromNode(value, f.FieldType, null));
                }
            }
            return target;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            if (type.Assembly == Serialization.engine)
            {
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public);
            }
            return Serialization.SerializedFields(type);
        }
    }
}
