// Part of the engine stand-in: AssetBundle, built from the bytes it was loaded from, and
// AssetBundleRequest. The stand-in's bundle file (written by AssetBundleFile; little-endian, each
// string as System.IO.BinaryWriter writes it):
//   "RBAB" (4 ASCII bytes), int32 format version 1, string bundle name, int32 asset count, then
//   for each asset:
//     string path    its path in the bundle, e.g. "Assets/Robots/R01.prefab"; LoadAsset finds an
//                    asset by this path or by its file name without extension, ignoring case
//     string type    full name of the asset's class (e.g. "UnityEngine.GameObject"), or "Scene"
//     string parent  path of the main asset that this one is a sub-asset of, or "" for a main asset
//     int32 length, then that many bytes of data, which the type decides:
//       Scene: none; SceneManager builds the scene registered (Registry.AddScene) under the file
//              name of the path
//       GameObject, a Component or a ScriptableObject: the UTF-8 Resources path under which the
//              start registered the asset (Registry.AddResource); an empty path makes a blank
//              ScriptableObject
//       a class with a (string) constructor, as TextAsset: the UTF-8 text
//       a class with an (int, int) constructor, as Texture2D: int32 width, int32 height
//       UnityEngine.AssetBundleManifest: int32 count, then for each bundle its name, its hash as
//              text, int32 n and n names of its direct dependencies
//       any other class: none (a blank object of that class)
// Two bundles of the same name can't be loaded at once, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        readonly AssetBundleFile m_File;
        readonly Dictionary<AssetBundleFile.Entry, Object> m_Assets = new Dictionary<AssetBundleFile.Entry, Object>();

        AssetBundle(AssetBundleFile file)
        {
            m_File = file;
            name = file.name;
        }

        /// <summary>Reads a bundle; null, with the reason logged, when the data is no bundle or a bundle of
        /// that name is loaded already.</summary>
        internal static AssetBundle Load(byte[] data, string source)
        {
            AssetBundleFile file;
            try { file = AssetBundleFile.FromBytes(data); }
            catch (Exception e)
            {
                Debug.LogError(string.Format("Failed to decompress data for the AssetBundle '{0}': {1}", source, e.Message));
                return null;
            }
            if (s_Loaded.Any(b => string.Equals(b.m_File.name, file.name, StringComparison.OrdinalIgnoreCase)))
            {
                Debug.LogError(string.Format("The AssetBundle '{0}' can't be loaded because another AssetBundle with the same files is already loaded.", source));
                return null;
            }
            var bundle = new AssetBundle(file);
            s_Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundle LoadFromMemory(byte[] binary) { return Load(binary, "memory"); }

        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return Load(binary, "memory"); }

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? Load(File.ReadAllBytes(path), path) : null; }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() { return s_Loaded.ToArray(); }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (var bundle in s_Loaded.ToArray()) bundle.Unload(unloadAllObjects);
        }

        public bool isStreamedSceneAssetBundle { get { return m_File.assets.Count > 0 && m_File.assets.All(a => a.type == AssetBundleFile.SceneType); } }

        public bool Contains(string name) { return Find(name) != null; }

        public string[] GetAllAssetNames()
        {
            return m_File.assets.Where(a => a.type != AssetBundleFile.SceneType && a.parent == "").Select(a => a.path.ToLowerInvariant()).ToArray();
        }

        public string[] GetAllScenePaths() { return m_File.assets.Where(a => a.type == AssetBundleFile.SceneType).Select(a => a.path).ToArray(); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            var entry = Find(name);
            return entry == null ? null : Resolve(entry, type);
        }

        public Object[] LoadAssetWithSubAssets(string name) { return LoadAssetWithSubAssets(name, typeof(Object)); }

        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { return LoadAssetWithSubAssets(name, typeof(T)).Cast<T>().ToArray(); }

        /// <summary>The main asset and its sub-assets, those of the type only.</summary>
        public Object[] LoadAssetWithSubAssets(string name, Type type)
        {
            var main = Find(name);
            if (main == null) return new Object[0];
            var all = new[] { main }.Concat(m_File.assets.Where(a => a.parent != "" && string.Equals(a.parent, main.path, StringComparison.OrdinalIgnoreCase)));
            return all.Select(a => Resolve(a, type)).Where(o => o != null).ToArray();
        }

        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }

        public Object[] LoadAllAssets(Type type)
        {
            return m_File.assets.Where(a => a.type != AssetBundleFile.SceneType).Select(a => Resolve(a, type)).Where(o => o != null).ToArray();
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(() => new[] { LoadAsset(name, type) }); }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name) { return LoadAssetWithSubAssetsAsync(name, typeof(Object)); }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync<T>(string name) { return LoadAssetWithSubAssetsAsync(name, typeof(T)); }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) { return new AssetBundleRequest(() => LoadAssetWithSubAssets(name, type)); }

        /// <summary>Lets the bundle go; with true, the assets made from it are destroyed too (those the
        /// Registry holds stay).</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_Loaded.Remove(this);
            if (unloadAllLoadedObjects)
                foreach (var asset in m_Assets)
                    if (!IsRegistryAsset(asset.Key) && asset.Value != null) DestroyImmediate(asset.Value, true);
            m_Assets.Clear();
            DestroyNow();
        }

        AssetBundleFile.Entry Find(string name)
        {
            if (string.IsNullOrEmpty(name) || !this) return null;
            var mains = m_File.assets.Where(a => a.parent == "" && a.type != AssetBundleFile.SceneType).ToList();
            return mains.FirstOrDefault(a => string.Equals(a.path, name, StringComparison.OrdinalIgnoreCase))
                ?? mains.FirstOrDefault(a => string.Equals(Path.GetFileNameWithoutExtension(a.path), name, StringComparison.OrdinalIgnoreCase));
        }

        Object Resolve(AssetBundleFile.Entry entry, Type type)
        {
            Object asset;
            if (!m_Assets.TryGetValue(entry, out asset))
            {
                asset = Create(entry);
                m_Assets[entry] = asset;
            }
            if (asset == null) return null;
            if (type == null || type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static bool IsRegistryAsset(AssetBundleFile.Entry entry)
        {
            var type = TypeOf(entry.type);
            return type != null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (typeof(ScriptableObject).IsAssignableFrom(type) && entry.data.Length > 0));
        }

        static Object Create(AssetBundleFile.Entry entry)
        {
            var type = TypeOf(entry.type);
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
                Debug.LogError("The AssetBundle holds an asset of an unknown class: " + entry.type);
                return null;
            }
            Object asset;
            if (IsRegistryAsset(entry)) return Registry.LoadResource(Encoding.UTF8.GetString(entry.data), null);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) asset = ScriptableObject.CreateInstance(type);
            else if (type == typeof(AssetBundleManifest)) asset = AssetBundleManifest.Read(entry.data);
            else if (type.GetConstructor(new[] { typeof(string) }) != null) asset = (Object)Activator.CreateInstance(type, Encoding.UTF8.GetString(entry.data));
            else if (type.GetConstructor(new[] { typeof(int), typeof(int) }) != null && entry.data.Length >= 8)
                asset = (Object)Activator.CreateInstance(type, BitConverter.ToInt32(entry.data, 0), BitConverter.ToInt32(entry.data, 4));
            else if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                asset = (Object)Activator.CreateInstance(type, true);
            else return null;
            asset.name = Path.GetFileNameWithoutExtension(entry.path);
            return asset;
        }

        static Type TypeOf(string name)
        {
            Type type;
            if (s_Types.TryGetValue(name, out type)) return type;
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            if (type != null) s_Types[name] = type;
            return type;
        }
    }

    /// <summary>An asynchronous load from a bundle; it is done at the end of the frame it was made in.</summary>
    public class AssetBundleRequest : AsyncOperation
    {
        readonly Func<Object[]> m_Load;
        Object[] m_Assets;

        internal AssetBundleRequest(Func<Object[]> load)
        {
            m_Load = load;
            NetworkLoop.Add(this, () => { Run(); return true; });
        }

        void Run()
        {
            if (m_Assets == null) m_Assets = m_Load() ?? new Object[0];
        }

        public Object asset { get { Run(); return m_Assets.FirstOrDefault(); } }

        public Object[] allAssets { get { Run(); return m_Assets; } }
    }

    /// <summary>The manifest that Unity's build writes: each bundle's hash and direct dependencies.</summary>
    public sealed class AssetBundleManifest : Object
    {
        readonly Dictionary<string, KeyValuePair<Hash128, string[]>> m_Bundles = new Dictionary<string, KeyValuePair<Hash128, string[]>>();

        AssetBundleManifest() { }

        internal static AssetBundleManifest Read(byte[] data)
        {
            var manifest = new AssetBundleManifest();
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                for (int i = reader.ReadInt32(); i > 0; i--)
                {
                    var bundle = reader.ReadString();
                    var hash = Hash128.Parse(reader.ReadString());
                    var dependencies = new string[reader.ReadInt32()];
                    for (int d = 0; d < dependencies.Length; d++) dependencies[d] = reader.ReadString();
                    manifest.m_Bundles[bundle] = new KeyValuePair<Hash128, string[]>(hash, dependencies);
                }
            }
            return manifest;
        }

        public string[] GetAllAssetBundles() { return m_Bundles.Keys.ToArray(); }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            KeyValuePair<Hash128, string[]> bundle;
            return m_Bundles.TryGetValue(assetBundleName, out bundle) ? bundle.Key : default(Hash128);
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            KeyValuePair<Hash128, string[]> bundle;
            return m_Bundles.TryGetValue(assetBundleName, out bundle) ? bundle.Value.ToArray() : new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            var found = new List<string>();
            var pending = new Queue<string>(GetDirectDependencies(assetBundleName));
            while (pending.Count > 0)
            {
                var next = pending.Dequeue();
                if (found.Contains(next)) continue;
                found.Add(next);
                foreach (var d in GetDirectDependencies(next)) pending.Enqueue(d);
            }
            return found.ToArray();
        }
    }

    /// <summary>The stand-in's own (not Unity's): the bundle file described at the top of this file, for
    /// whoever writes bundles (the game-server stand-in, the tests).</summary>
    public sealed class AssetBundleFile
    {
        public const string SceneType = "Scene";
        const int FormatVersion = 1;
        static readonly byte[] s_Magic = Encoding.ASCII.GetBytes("RBAB");

        public sealed class Entry
        {
            public string path = "";
            public string type = "";
            public string parent = "";
            public byte[] data = new byte[0];
        }

        public string name = "";
        public readonly List<Entry> assets = new List<Entry>();

        public AssetBundleFile(string name) { this.name = name; }

        public Entry Add(string path, string type, byte[] data = null, string parent = null)
        {
            var entry = new Entry { path = path, type = type, data = data ?? new byte[0], parent = parent ?? "" };
            assets.Add(entry);
            return entry;
        }

        public Entry AddScene(string path) { return Add(path, SceneType); }

        /// <summary>A prefab or other asset that Resources.Load would build from the Registry path.</summary>
        public Entry AddRegistryAsset(string path, Type type, string resourcePath) { return Add(path, type.FullName, Encoding.UTF8.GetBytes(resourcePath)); }

        public Entry AddText(string path, string text) { return Add(path, "UnityEngine.TextAsset", Encoding.UTF8.GetBytes(text)); }

        public Entry AddTexture(string path, int width, int height, string parent = null)
        {
            var data = BitConverter.GetBytes(width).Concat(BitConverter.GetBytes(height)).ToArray();
            return Add(path, typeof(Texture2D).FullName, data, parent);
        }

        public byte[] ToBytes()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(s_Magic);
                writer.Write(FormatVersion);
                writer.Write(name);
                writer.Write(assets.Count);
                foreach (var a in assets)
                {
                    writer.Write(a.path);
                    writer.Write(a.type);
                    writer.Write(a.parent);
                    writer.Write(a.data.Length);
                    writer.Write(a.data);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        public static AssetBundleFile FromBytes(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                if (data.Length < 8 || !reader.ReadBytes(4).SequenceEqual(s_Magic)) throw new InvalidDataException("not an asset bundle");
                var version = reader.ReadInt32();
                if (version != FormatVersion) throw new InvalidDataException("asset bundle format " + version);
                var file = new AssetBundleFile(reader.ReadString());
                for (int i = reader.ReadInt32(); i > 0; i--)
                {
                    var entry = new Entry { path = reader.ReadString(), type = reader.ReadString(), parent = reader.ReadString() };
                    entry.data = reader.ReadBytes(reader.ReadInt32());
                    file.assets.Add(entry);
                }
                return file;
            }
        }
    }
}
