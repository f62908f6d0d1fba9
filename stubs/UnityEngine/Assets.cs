// Stand-in for Unity's assets and their loaders: ScriptableObject, Resources.Load (a
// ScriptableObject from its JSON file under Resources/, art as blank placeholders), JsonUtility
// with Unity's rules (the work is done by Newtonsoft.Json), and the art types, which hold what is
// set and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.InitFields(so);
            return so;
        }
    }

    public static class Resources
    {
        /// <summary>Folder holding the Resources files; the build copies src/Resources beside the program.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path + ".json");
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file)) return null;
                // Each call builds a new object from the file; Unity returns the same asset object
                // on every load.
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = Path.GetFileName(path);
                return so;
            }
            if (type == typeof(TextAsset))
            {
                // Takes the first file of that name with any extension; Unity makes text assets
                // only from text file types such as .txt or .bytes.
                string found = Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)))
                    ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                return found == null ? null : new TextAsset(File.ReadAllText(found)) { name = Path.GetFileName(path) };
            }
            // A prefab loads as null here, where Unity returns the GameObject.
            if (type == typeof(GameObject) || type.IsAbstract) return null;
            Object art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            return art;
        }
        /// <summary>
        /// Only the asset at the path itself: Unity returns every asset of the type under a folder
        /// path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { T one = Load<T>(path); return one == null ? new T[0] : new[] { one }; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class JsonUtility
    {
        class UnityRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    members.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => Serializer.IsSerialized(f) && FieldTypeSerialized(f.FieldType)));
                return members;
            }
            static bool FieldTypeSerialized(Type t)
            {
                Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
                if (e.IsPrimitive || e.IsEnum || e == typeof(string) || e.IsValueType) return true;
                if (typeof(Object).IsAssignableFrom(e) || e.IsGenericType || e.IsInterface || e.IsAbstract) return false;
                return e.IsSerializable;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true; p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityRules(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            FloatParseHandling = FloatParseHandling.Double,
            DateParseHandling = DateParseHandling.None,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object obj = JsonConvert.DeserializeObject(json, type, settings);
            Serializer.InitFields(obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            Serializer.InitFields(objectToOverwrite);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        /// <summary>
        /// UTF-8 of the text, so a binary file's bytes are not kept as Unity's raw bytes are.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public TextureWrapMode wrapMode;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public bool Resize(int w, int h) { width = w; height = h; return true; }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active;
    }
    public sealed class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect = new Rect(0, 0, 2, 2);
        public Vector2 pivot;
        /// <summary>
        /// Pixel size taken as world units: Unity divides by pixels per unit, 100 by default, so a
        /// 2 by 2 sprite spans 0.02 units there, 2 here.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }
    public class Shader : Object
    {
        /// <summary>
        /// Never null, unlike Unity for a shader name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader = new Shader();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        T Get<T>(string k, T def) { object v; return props.TryGetValue(k, out v) && v is T t ? t : def; }
        public void SetColor(string name, Color value) { props[name] = value; }
        /// <summary>
        /// Ids are kept as their decimal text, apart from names, so "_Color" and its property id
        /// reach different values; in Unity they are one property.
        /// </summary>
        public void SetColor(int id, Color value) { props[id.ToString()] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int id) { return Get(id.ToString(), Color.white); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetFloat(int id, float value) { props[id.ToString()] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int id) { return Get(id.ToString(), 0f); }
        public void SetInt(string name, int value) { props[name] = value; }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetVector(int id, Vector4 value) { props[id.ToString()] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetTexture(int id, Texture value) { props[id.ToString()] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
    }
    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;
        /// <summary>
        /// Colors stay; Unity's Clear drops all vertex data.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }
    public sealed class Font : Object { }
    public sealed class AudioClip : Object
    {
        public float length;
        public int frequency = 44100;
        public int channels = 2;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency, channels = channels, frequency = frequency };
        }
        public bool GetData(float[] data, int offsetSamples) { return true; }
        public bool SetData(float[] data, int offsetSamples) { return true; }
    }
    public class Motion : Object { }
    public sealed class AnimationClip : Motion
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public AnimationEvent[] events = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { events = events.Concat(new[] { evt }).ToArray(); }
    }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public sealed class AnimationEvent
    {
    }
    public class RuntimeAnimatorController : Object
    {
    }
    public sealed class Avatar : Object { }
}
