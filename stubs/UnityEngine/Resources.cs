// Engine stand-in: Resources.Load reads the Resources folder beside the program. Prefabs are small XML
// files (see Prefab.cs); text assets are read as they are; art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private static readonly (string ext, Type type)[] kinds =
        {
            (".prefab", typeof(GameObject)), (".xml", typeof(TextAsset)), (".txt", typeof(TextAsset)), (".json", typeof(TextAsset)),
            (".bytes", typeof(TextAsset)), (".png", typeof(Sprite)), (".jpg", typeof(Sprite)), (".wav", typeof(AudioClip)),
            (".ogg", typeof(AudioClip)), (".mat", typeof(Material)), (".guiskin", typeof(GUISkin)),
        };

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            foreach (var (ext, kind) in kinds)
            {
                if (!Accepts(type, kind)) continue;
                string file = Locate(path + ext);
                if (file != null) return Asset(file, type == typeof(Object) || type == kind ? kind : type);
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Locate(path) ?? Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            var found = new List<Object>();
            foreach (var file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                var kind = kinds.FirstOrDefault(k => k.ext == Path.GetExtension(file).ToLowerInvariant());
                if (kind.type != null && Accepts(type, kind.type)) found.Add(Asset(file, type == typeof(Object) ? kind.type : type));
            }
            return found.ToArray();
        }

        /// <summary>
        /// Nothing is unloaded here, and assets stay cached in the loaded table. Unity frees assets
        /// that nothing references. The operation comes back already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        private static bool Accepts(Type wanted, Type kind)
        {
            if (wanted.IsAssignableFrom(kind)) return true;
            return kind == typeof(Sprite) && wanted == typeof(Texture2D);
        }

        /// <summary>Finds a file under Resources, ignoring the case of the path as the engine does.</summary>
        private static string Locate(string relative)
        {
            string exact = Path.Combine(Root, relative);
            if (File.Exists(exact) || Directory.Exists(exact)) return exact;
            string current = Root;
            foreach (var part in relative.Split('/'))
            {
                if (!Directory.Exists(current)) return null;
                current = Directory.EnumerateFileSystemEntries(current).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (current == null) return null;
            }
            return current;
        }

        private static Object Asset(string file, Type type)
        {
            string key = file + "|" + type.FullName;
            if (loaded.TryGetValue(key, out var asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(GameObject)) asset = Prefab.Read(file);
            else if (type == typeof(TextAsset)) asset = new TextAsset(File.ReadAllBytes(file));
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.objectName = name;
            loaded[key] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => System.Text.Encoding.UTF8.GetString(data);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// A placeholder image that Resources.Load gives as a Texture2D keeps these 1 by 1 values.
        /// In Unity, a loaded texture reports the image's own width and height.
        /// </summary>
        private int widthValue = 1, heightValue = 1;

        public Texture2D(int width, int height) { widthValue = width; heightValue = height; }
        /// <summary>Made by Resources.Load (through Activator) for a placeholder image loaded as a texture.</summary>
        internal Texture2D() { }

        public int width => widthValue;
        public int height => heightValue;
    }

    /// <summary>A blank sprite: nothing reads its texture, rect or pivot, so it keeps none of them.</summary>
    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { objectName = "" };
    }

    public sealed class AudioClip : Object { }
}
