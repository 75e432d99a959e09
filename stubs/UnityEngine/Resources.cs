// Stands in for Unity's UnityEngine.Resources: assets are files under <program folder>/Resources, found by
// path without extension. A missing texture or audio clip gives a blank one; anything else missing gives null.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = Path.GetFileName(path);
            Object found = null;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (Path.GetFileNameWithoutExtension(file) != name) continue;
                    found = FromFile(file, systemTypeInstance);
                    if (found != null) break;
                }
            }
            if (found == null && typeof(Texture).IsAssignableFrom(systemTypeInstance)) found = new Texture2D();
            if (found == null && systemTypeInstance == typeof(AudioClip)) found = new AudioClip();
            if (found != null) found.name = name;
            return found;
        }

        static Object FromFile(string file, Type type)
        {
            byte[] b = File.ReadAllBytes(file);
            Object o;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".bmp": case ".psd": case ".gif":
                    o = new Texture2D(b); break;
                case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff":
                    // The sound is never decoded: a found audio file gives the same blank clip as
                    // a missing one, where Unity loads its samples.
                    o = new AudioClip(); break;
                default:
                    o = new TextAsset(b); break;
            }
            return type.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>
        /// Frees nothing, whereas Unity unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
