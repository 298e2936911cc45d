// Stand-in for the Unity engine (UnityEngine.dll): resources from the output folder, WWW (file:// read for
// real, no network here), sound (prints `[Audio] <object name>`) and the Android device (prints
// `[Android] <method>(<args>)` instead of reaching a device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    // Resources/<path>.xml|.txt in the output folder as a TextAsset; a sprite for each PNG in Resources/<path>/.
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>
        /// Only an .xml or .txt file comes back, as a TextAsset, and a missing file gives null;
        /// Unity's Resources.Load also loads textures, prefabs and other asset types, and other
        /// text extensions such as .json or .bytes.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                Texture2D tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(f) };
                tex.LoadImage(File.ReadAllBytes(f));
                return (T)(Object)Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            }).ToArray();
        }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
    }

    // `yield return www` resumes on the next frame.
    public class WWW : IDisposable
    {
        byte[] data;
        public string error { get; private set; }

        public WWW(string url)
        {
            if (url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                if (File.Exists(path))
                    data = File.ReadAllBytes(path);
                else
                    error = "Couldn't open file " + path;
            }
            else
                error = "Could not resolve host: no network here";
        }

        public Texture2D textureNonReadable
        {
            get
            {
                if (data == null) return null;
                Texture2D tex = new Texture2D(2, 2);
                return tex.LoadImage(data) ? tex : null;
            }
        }
        public void Dispose() { }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { Console.WriteLine("[Audio] " + gameObject.name); }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// No Java field is read: asking for an AndroidJavaObject gives a new one named after the
        /// field, and any other type gives its default; Unity reads the static field through JNI.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[Android] " + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Farbanje.cs names this namespace in a `using`; nothing in it is called.
    public interface ISocialPlatform { }
}
