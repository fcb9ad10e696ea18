// Stand-in for the Unity engine: Resources over the Resources folder beside the program, TextAsset
// and ResourceRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>A resource file's contents.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        /// <summary>The contents as UTF-8 (a byte order mark is dropped).</summary>
        public string text
        {
            get
            {
                bool bom = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3) : Encoding.UTF8.GetString(m_Bytes);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>The result of Resources.LoadAsync; the asset is loaded at once.</summary>
    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_Asset;

        internal ResourceRequest(Object asset) : base(true)
        {
            m_Asset = asset;
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    /// <summary>
    /// Loads files under Path.Combine(AppContext.BaseDirectory, "Resources"). A resource's name is
    /// its relative path with '/' and without its last extension ("AllJsonDatas/123.json" is
    /// "AllJsonDatas/123"). Any file loads as a TextAsset, except a .prefab file, which loads as a
    /// GameObject asset named after the file (a blank placeholder is enough). Assets are cached, so
    /// loading a name again gives the same object.
    /// </summary>
    public static class Resources
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            string wanted = Normalize(path);
            foreach (KeyValuePair<string, string> entry in Entries().Where(e => string.Equals(e.Key, wanted, StringComparison.OrdinalIgnoreCase))
                         .OrderBy(e => e.Key == wanted ? 0 : 1))
            {
                if (LoadFile(entry.Value) is T asset)
                {
                    return asset;
                }
            }
            return null;
        }

        /// <summary>Every T under the folder (and its subfolders); "" is the whole Resources folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Normalize(path);
            var result = new List<T>();
            foreach (KeyValuePair<string, string> entry in Entries())
            {
                if (folder.Length == 0 || entry.Key.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase))
                {
                    if (LoadFile(entry.Value) is T asset)
                    {
                        result.Add(asset);
                    }
                }
            }
            return result.ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load<T>(path));
        }

        /// <summary>Nothing to free here; the operation is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(true);
        }

        private static string Normalize(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/').Trim('/');
        }

        /// <summary>(resource name, file path) of every file under the root.</summary>
        private static IEnumerable<KeyValuePair<string, string>> Entries()
        {
            string root = Root;
            if (!Directory.Exists(root))
            {
                yield break;
            }
            foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                int slash = relative.LastIndexOf('/');
                int dot = relative.LastIndexOf('.');
                string name = dot > slash + 1 ? relative.Substring(0, dot) : relative;
                yield return new KeyValuePair<string, string>(name, file);
            }
        }

        private static Object LoadFile(string file)
        {
            lock (s_Lock)
            {
                if (s_Cache.TryGetValue(file, out Object cached) && cached)
                {
                    return cached;
                }
                string fileName = Path.GetFileName(file);
                string assetName = Path.GetFileNameWithoutExtension(file);
                Object asset;
                if (fileName.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
                {
                    asset = new GameObject(assetName, false);
                }
                else
                {
                    asset = new TextAsset(assetName, File.ReadAllBytes(file));
                }
                s_Cache[file] = asset;
                return asset;
            }
        }
    }
}
