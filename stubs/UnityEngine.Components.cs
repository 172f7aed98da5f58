// Stand-in for UnityEngine's assets and built-in components (sprites, textures, audio, renderers,
// 2D physics bodies and colliders, Animator, Camera, CanvasGroup, ParticleSystem) and for its
// services: JsonUtility, PlayerPrefs, WWW/WWWForm, Social and the Android bridge.
// Components hold state only: there is no physics, rendering, animation or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    // ---- Assets: blank, with public parameterless constructors (Resources makes them by type) ----

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGBA32 = 4, ARGB32 = 5, RGBA4444 = 13, BGRA32 = 14,
        PVRTC_RGBA2 = 31, PVRTC_RGBA4 = 33, ETC2_RGBA8 = 47
    }

    public sealed class Texture2D : Texture
    {
        // A valid 1x1 PNG: the stand-in keeps no pixels.
        static readonly byte[] OnePixelPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Always RGBA32 here, whatever the texture; Unity reports the format the texture was
        /// created or imported with.
        /// </summary>
        public TextureFormat format { get { return TextureFormat.RGBA32; } }

        public byte[] EncodeToPNG() { return (byte[])OnePixelPng.Clone(); }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        /// <summary>
        /// The pivot and pixelsPerUnit are dropped here; in Unity they decide the sprite's size and
        /// offset in world units, as its bounds report.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        /// <summary>
        /// Same as rect here; in Unity the two differ when the sprite is packed into an atlas.
        /// </summary>
        public Rect textureRect { get { return m_Rect; } }
        /// <summary>
        /// Always an empty box at the origin here. Unity derives it from rect, pivot and
        /// pixelsPerUnit: a 100x100 rect at 100 pixels per unit with a centred pivot gives a box
        /// one unit wide centred on zero.
        /// </summary>
        public Bounds bounds { get { return new Bounds(); } }
    }

    public sealed class AudioClip : Object { }

    public class Material : Object { }

    public sealed class Mesh : Object { }

    public struct BoneWeight { }

    // ---- Renderers ----

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        // Nothing is drawn: an empty box where the object stands.
        public Bounds bounds
        {
            get { Bounds b = new Bounds(); b.center = transform.position; return b; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }

    public sealed class SkinnedMeshRenderer : Renderer { }

    // ---- 2D physics (no simulation: nothing moves, collides or is hit) ----

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>
        /// The force is dropped and velocity keeps whatever was last set; in Unity the force
        /// changes velocity over the physics steps.
        /// </summary>
        public void AddForce(Vector2 force) { }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public sealed class CircleCollider2D : Collider2D { }

    public sealed class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        // A ray never hits anything here.
        public Transform transform { get { return null; } }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D();
        }
    }

    public class Collider : Component { }
    public sealed class BoxCollider : Collider { }
    public sealed class CapsuleCollider : Collider { }
    public sealed class SphereCollider : Collider { }
    public sealed class MeshCollider : Collider { }

    // ---- Animation, sound, camera, UI group, particles ----

    public class Animator : Behaviour
    {
        string state;

        /// <summary>
        /// The named state counts as current at once and the duration is ignored, while in Unity
        /// the current state info still reports the old state until the transition ends.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { state = stateName; }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { state = stateName; }

        // No controller: a trigger leads to no state.
        public void SetTrigger(string name) { }

        /// <summary>
        /// layerIndex is ignored; IsName is true only for the last CrossFade name, and for none
        /// before the first.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        // True for the state last started by CrossFade (plain or "Base Layer." name).
        public bool IsName(string name)
        {
            return state != null && (name == state || name == "Base Layer." + state);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        // A clip never ends here: playing until paused.
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The camera tagged MainCamera (a placeholder camera where there is none).
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
        }

        // Orthographic projection onto the screen: orthographicSize world units above the centre.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            // Camera rotation and viewport rect are ignored, unlike Unity. Example: a 1920x1080
            // screen and orthographicSize 5 give 1080 / 10 = 108 pixels per unit, so a point one
            // unit right of the camera lands at x = 960 + 108 = 1068, and z is the plain
            // difference of the z values.
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            return new Vector3((position.x - p.x) * pixelsPerUnit + Screen.width / 2f,
                (position.y - p.y) * pixelsPerUnit + Screen.height / 2f, position.z - p.z);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        /// <summary>
        /// withChildren is ignored: child particle systems are not started here, while Unity starts
        /// them when it is true.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // ---- JsonUtility: Unity's field rules over System.Text.Json ----

    public static class JsonUtility
    {
        static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                return (T)ReadObject(doc.RootElement, typeof(T));
            }
        }

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, WriterOptions)) WriteObject(w, obj, obj.GetType());
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        // Public or [SerializeField] instance fields, base class first; not static, readonly or [NonSerialized].
        static List<FieldInfo> Fields(Type t)
        {
            List<Type> chain = new List<Type>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType) chain.Insert(0, b);
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type b in chain)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Placeholders.Serialized(f) && IsSerializable(f.FieldType))
                        fields.Add(f);
            return fields;
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static bool IsNested(Type t)
        {
            // UnityEngine.Object fields fail this test and are left out of the JSON here; Unity
            // writes such a reference as an instance ID. Any type in the UnityEngine namespace
            // passes even without [Serializable], so Vector3 or Rect fields are written.
            return !t.IsPrimitive && !t.IsEnum && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t != typeof(string)
                && !typeof(Object).IsAssignableFrom(t)
                && (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") || t.Namespace == "UnityEngine");
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && IsSerializable(e);
            return IsNested(t);
        }

        static void WriteObject(Utf8JsonWriter w, object o, Type t)
        {
            w.WriteStartObject();
            if (o != null)  // a null nested object is written with no fields: read back, it gets its defaults
            {
                (o as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                foreach (FieldInfo f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(o), f.FieldType);
                }
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            Type e = ElementType(t);
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t.IsPrimitive || t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));  // enums as numbers, like Unity
            else if (e != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (object x in (IList)v) WriteValue(w, x, e);
                w.WriteEndArray();
            }
            else WriteObject(w, v, t);
        }

        // Made with its constructor, so absent keys keep the initialisers' values.
        static object ReadObject(JsonElement json, Type t)
        {
            object o = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t))
                if (json.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(o, ReadValue(v, f.FieldType, f.GetValue(o)));
            (o as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return o;
        }

        // A value of the wrong JSON kind leaves the current value.
        static object ReadValue(JsonElement v, Type t, object current)
        {
            JsonValueKind k = v.ValueKind;
            Type e = ElementType(t);
            if (t == typeof(string)) return k == JsonValueKind.String ? v.GetString() : current;
            if (t == typeof(bool)) return k == JsonValueKind.True || k == JsonValueKind.False ? v.GetBoolean() : current;
            if (t.IsPrimitive || t.IsEnum)
            {
                if (k != JsonValueKind.Number) return current;
                if (t.IsEnum) return Enum.ToObject(t, v.TryGetInt64(out long n) ? n : (long)v.GetDouble());
                return v.TryGetInt64(out long l) ? Convert.ChangeType(l, t, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (e != null)
            {
                if (k != JsonValueKind.Array) return current;
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                foreach (JsonElement x in v.EnumerateArray())
                    list.Add(ReadValue(x, e, e.IsValueType ? Activator.CreateInstance(e) : null));
                if (!t.IsArray) return list;
                Array a = Array.CreateInstance(e, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            return k == JsonValueKind.Object ? ReadObject(v, t) : current;
        }
    }

    // ---- PlayerPrefs: one JSON file, PlayerPrefs.json in Application.persistentDataPath ----

    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;  // int, float or string values; null until read

        // Engine.Reset drops the cache: the next access reads the file again (the path may have changed).
        static PlayerPrefs() { Engine.Resetting += () => store = null; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return store;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    foreach (JsonProperty p in doc.RootElement.GetProperty("int").EnumerateObject()) store[p.Name] = p.Value.GetInt32();
                    foreach (JsonProperty p in doc.RootElement.GetProperty("float").EnumerateObject()) store[p.Name] = p.Value.GetSingle();
                    foreach (JsonProperty p in doc.RootElement.GetProperty("string").EnumerateObject()) store[p.Name] = p.Value.GetString();
                }
                return store;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        // Every change is written at once.
        static void Set(string key, object value)
        {
            Store[key] = value;
            // Unity may hold changes in memory until Save or quit; here each Set rewrites the
            // whole file, so a key set twice is written twice.
            Save();
        }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void DeleteAll()
        {
            Store.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    w.WriteStartObject();
                    foreach (string section in new[] { "int", "float", "string" })
                    {
                        w.WriteStartObject(section);
                        foreach (KeyValuePair<string, object> kv in Store)
                        {
                            if (section == "int" && kv.Value is int i) w.WriteNumber(kv.Key, i);
                            else if (section == "float" && kv.Value is float f) w.WriteNumber(kv.Key, f);
                            else if (section == "string" && kv.Value is string s) w.WriteString(kv.Key, s);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(FilePath, ms.ToArray());
            }
        }
    }

    // ---- WWW: real HTTP; a coroutine yielding it resumes when the answer or the error has come ----

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, null) { }

        // With a form: POST, fields url-encoded.
        public WWW(string url, WWWForm form) { _ = Fetch(url, form); }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public string error { get { return done ? m_Error : null; } }
        public byte[] bytes { get { return done ? m_Bytes : new byte[0]; } }
        public string text { get { return done ? Encoding.UTF8.GetString(m_Bytes) : ""; } }

        // The image is not decoded: a blank texture.
        public Texture2D texture { get { return new Texture2D(); } }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // ---- Social: no game service here; the local user never signs in ----

    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public Texture2D image { get { return null; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }
    }

    // ---- Android bridge: reached only on Android, so never here ----

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
