/*
 * Serves assets by bundle and asset name from a cache filled on first request. Prefab, sprite and
 * material loads build their object once and reuse it. Text assets are found on disk through a
 * bundle-to-folder map that is built lazily, then wrapped and cached. A prefab may also get a
 * child tree from a JSON description, built recursively, and it is stored under an inactive holder
 * object. Initialize reports readiness one frame later through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace GameWork
{
    /// <summary>
    /// Hands out the assets of the bundles. Prefabs, sprites and materials are blank placeholders,
    /// cached per bundle and name; text assets are read from the bundle's folder under
    /// Assets/GameWork/Res (bundle name = folder path below Res, '/' as '_', lower case). A prefab
    /// whose children the code counts gets them from "Name.prefab.json" in its bundle's folder.
    /// </summary>
    public class ResourceManager : SingletonBehaviour<ResourceManager>
    {
        /// <summary>
        /// Keys take the form "bundle.unity3d/asset/TypeName", so one asset name loaded as a Sprite
        /// and as a Material gives two separate entries.
        /// </summary>
        private readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Built once on the first FindFile. Folders created after that are never seen.
        /// </summary>
        private Dictionary<string, string> bundleFolders;
        private GameObject prefabRoot;

        public void Initialize(string manifestName, Action initOK)
        {
            // initOK runs on a later frame, never inside this call, so callers must not expect it
            // to have run when Initialize returns.
            StartCoroutine(InitializeNextFrame(initOK));
        }

        private IEnumerator InitializeNextFrame(Action initOK)
        {
            yield return null;
            initOK();
        }

        /// <summary>Bundles need no loading here.</summary>
        public void PreloadBoundle(string abName)
        {
        }

        public static string NormalizeBundle(string abName)
        {
            // "UI_Main" becomes "ui_main.unity3d". The case is lowered before the suffix check, so
            // "Map.UNITY3D" becomes "map.unity3d" with no second suffix.
            string name = abName.ToLower();
            return name.EndsWith(".unity3d") ? name : name + ".unity3d";
        }

        public GameObject LoadPrefab(string abName, string assetName)
        {
            return Load(abName, assetName, () =>
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject("Prefabs");
                    prefabRoot.transform.SetParent(transform);
                    // Cached prefabs sit under this inactive holder, apart from the active scene
                    // hierarchy.
                    prefabRoot.SetActive(false);
                }
                GameObject prefab = GameObject.CreatePlaceholder(assetName);
                // The JSON file is read only on a cache miss, so later edits to it don't affect a
                // prefab already cached.
                string structure = FindFile(abName, assetName + ".prefab.json");
                if (structure != null)
                {
                    AddChildren(prefab.transform, JsonMapper.ToObject(File.ReadAllText(structure)));
                }
                prefab.transform.SetParent(prefabRoot.transform, false);
                return prefab;
            });
        }

        public Sprite LoadSprite(string abName, string assetName)
        {
            return Load(abName, assetName, () => new Sprite { name = assetName });
        }

        public Material LoadMaterial(string abName, string assetName)
        {
            return Load(abName, assetName, () => new Material { name = assetName });
        }

        public T LoadAsset<T>(string abName, string assetName) where T : UnityEngine.Object
        {
            // T is matched exactly, so any type other than the four handled here gets null.
            if (typeof(T) == typeof(GameObject)) return LoadPrefab(abName, assetName) as T;
            if (typeof(T) == typeof(Sprite)) return LoadSprite(abName, assetName) as T;
            if (typeof(T) == typeof(Material)) return LoadMaterial(abName, assetName) as T;
            if (typeof(T) == typeof(TextAsset))
            {
                // A ".json" file wins over a ".txt" file of the same name.
                string path = FindFile(abName, assetName + ".json") ?? FindFile(abName, assetName + ".txt");
                // When no file exists, nothing is cached, so a later call searches the disk again.
                return path == null ? null : Load(abName, assetName, () => new TextAsset(File.ReadAllText(path)) { name = assetName }) as T;
            }
            return null;
        }

        private T Load<T>(string abName, string assetName, Func<T> make) where T : UnityEngine.Object
        {
            string key = NormalizeBundle(abName) + "/" + assetName + "/" + typeof(T).Name;
            UnityEngine.Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = make();
                assets[key] = asset;
            }
            return (T)asset;
        }

        private string FindFile(string abName, string fileName)
        {
            if (bundleFolders == null)
            {
                bundleFolders = new Dictionary<string, string>();
                string res = Path.Combine(Application.dataPath, "GameWork", "Res");
                if (Directory.Exists(res))
                {
                    // AllDirectories lists nested folders too but not Res itself, so each
                    // subfolder at any depth becomes its own bundle.
                    foreach (string dir in Directory.GetDirectories(res, "*", SearchOption.AllDirectories))
                    {
                        // Res/UI/Main gives "UI_Main", stored as "ui_main.unity3d". Its parent
                        // Res/UI is registered separately as "ui.unity3d".
                        string bundle = Path.GetRelativePath(res, dir).Replace(Path.DirectorySeparatorChar, '_');
                        // Two folders that normalise to the same key keep only the one listed
                        // last.
                        bundleFolders[NormalizeBundle(bundle)] = dir;
                    }
                }
            }
            string folder;
            // Both sides are normalised, so the caller's case and whether it adds ".unity3d" don't
            // matter.
            if (!bundleFolders.TryGetValue(NormalizeBundle(abName), out folder)) return null;
            string path = Path.Combine(folder, fileName);
            return File.Exists(path) ? path : null;
        }

        /// <summary>{"children":[{"name":..., "count":n, "components":["SpriteRenderer"], "children":[...]}]}</summary>
        private static void AddChildren(Transform parent, JsonData node)
        {
            if (!node.ContainsKey("children")) return;
            foreach (JsonData child in node["children"])
            {
                // With name "Slot" and count 3, the children are Slot0, Slot1 and Slot2. A count
                // of 1 keeps the plain name, and 0 creates none.
                int count = child.ContainsKey("count") ? (int)child["count"] : 1;
                for (int i = 0; i < count; i++)
                {
                    GameObject go = GameObject.CreatePlaceholder((string)child["name"] + (count > 1 ? i.ToString() : ""));
                    go.transform.SetParent(parent, false);
                    if (child.ContainsKey("components"))
                    {
                        foreach (JsonData component in child["components"])
                        {
                            // Entries are short type names resolved in the UnityEngine namespace
                            // and assembly, e.g. "SpriteRenderer" becomes
                            // UnityEngine.SpriteRenderer.
                            go.AddComponent(Type.GetType("UnityEngine." + (string)component + ", UnityEngine"));
                        }
                    }
                    // Every numbered copy gets the whole subtree of its JSON node.
                    AddChildren(go.transform, child);
                }
            }
        }
    }
}
