// Stand-in for UnityEngine.Resources, TextAsset and ScriptableObject, written from the game's use: assets are
// read from the Resources folder beside the build output. A TextAsset from <path>.txt|.json|.csv|.bytes, a data
// asset from <path>.json read into its serialized fields as Unity serializes them, art (sprites, textures,
// materials, timelines, a prefab's looks) as a blank placeholder; a path with no file gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Stubs;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T) CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject) Activator.CreateInstance(type, true);
            UnitySerialization.FillData(instance);
            return instance;
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = {".txt", ".json", ".csv", ".bytes"};
        private static readonly Dictionary<(string, Type), Object> Loaded = new Dictionary<(string, Type), Object>();

        internal static string Root
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Loaded.TryGetValue((path, systemTypeInstance), out Object cached) && cached != null)
            {
                return cached;
            }
            Object asset = Read(path, systemTypeInstance);
            if (asset != null)
            {
                Loaded[(path, systemTypeInstance)] = asset;
            }
            return asset;
        }

        private static Object Read(string path, Type type)
        {
            string basePath = Path.Combine(Root, path);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(basePath + extension))
                    {
                        return new TextAsset(File.ReadAllBytes(basePath + extension)) {name = Path.GetFileName(path)};
                    }
                }
                return null;
            }
            if (File.Exists(basePath + ".json") && !UnitySerialization.IsArt(type))
            {
                return UnitySerialization.ReadAsset(File.ReadAllText(basePath + ".json"), type, Path.GetFileName(path));
            }
            return UnitySerialization.IsArt(type) ? UnitySerialization.Placeholder(type, Path.GetFileName(path)) : null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }
    }
}
