/*
 * Builds UI objects loaded from asset bundles and parents them under a tagged UI root. Init finds
 * the root tagged UIRoot once, along with its six children layer1 to layer6 and the EffectContent
 * object under the root's parent. On every call it also finds the four world layers under the
 * object tagged wordContent. Screen panels and world UI are instantiated inactive, cached by asset
 * name in panelMap and worldUIMap, and parented into a layer by index. Effects are instantiated
 * fresh each time under EffectContent and left active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameWork;

namespace HotFix_Project
{
    public class PanelManager : Singleton<PanelManager>
    {
        GameObject root = null;
        public Transform effectContent = null;

        Transform[] layers = new Transform[6];
        public Dictionary<string, GameObject> panelMap = new Dictionary<string, GameObject>();

        public Transform wordContent
        {
            get
            {
                // Looked up by tag on every access; the transform is never cached.
                return GameObject.FindWithTag("wordContent").transform;
            }
        }

        /// <summary>
        /// Indexed like layers; entry 0 stays null because layer1 gets no mask Image.
        /// </summary>
        Image[] layerMasks = new Image[6];
        int[] layerMasksReference = new int[6];

        Transform[] worldLayers = new Transform[4];
        public Dictionary<string, GameObject> worldUIMap = new Dictionary<string, GameObject>();

        public void Init()
        {
            if (root == null)
            {
                root = GameObject.FindWithTag("UIRoot");
                if (root == null)
                    Debug.LogError("ui root is null");

                // EffectContent is searched under the root's parent, not under the root itself.
                effectContent = root.transform.parent.TsFind( "EffectContent");
                for (int i = 0; i < 6; i++)
                {
                    // Index i maps to the child named layer(i+1), so layers[0] is layer1.
                    layers[i] = root.transform.TsFind( "layer" + (i + 1));
                    if (layers[i] != null)
                    {
                        if (i == 0)
                            layerMasks[i] = null;
                        else
                            layerMasks[i] = layers[i].GetComponent<Image>();
                    }
                    else
                    {
                        Debug.LogError( i + " is null layer");
                    }
                    layerMasksReference[i] = 0;
                }
            }
            // This loop sits outside the root guard, so the world layers are looked up again on
            // each Init call.
            for (int i = 0; i < 4; i++)
            {
                worldLayers[i] = wordContent.transform.Find("layer" + (i + 1));
            }
        }

        #region UI

        public void EnableUI(bool value)
        {
            root.gameObject.SetActive(value);
        }

        public void EnabelWorldUI(bool value)
        {
            wordContent.gameObject.SetActive(value);
        }

        public void ClearPanel()
        {
            panelMap.Clear();
        }

        public GameObject CreatePanel(string abName, string assetName, int layer = 2)
        {
            // Bundle names are lowercased and given a .unity3d suffix; for example, "UI/Login"
            // becomes "ui/login.unity3d".
            abName = abName.ToLower();
            if (!abName.EndsWith(".unity3d"))
                abName += ".unity3d";
            // The cache key is the asset name alone, so a second call with the same asset name but
            // a different bundle returns the first object.
            if (panelMap.ContainsKey(assetName))
                return panelMap[assetName];
            GameObject prefab = ResourceManager.Instance.LoadPrefab(abName, assetName);
            if (prefab == null)
            {
                Debug.LogError("PanelManager: CreatePanel::Error >> prefab null   " + assetName + "  " + abName);
                return null;
            }
            GameObject go = GameObject.Instantiate(prefab);
            go.name = assetName;
            // New panels start inactive; showing them is left to the caller.
            go.SetActive(false);
            panelMap.Add(assetName, go);
            // This call must follow the Add, because SetLayer ignores names not in panelMap.
            SetLayer(assetName, layer);
            return go;
        }

        public void RemovePanel(string name)
        {
            // name must already be in panelMap; the dictionary indexer throws KeyNotFoundException
            // otherwise.
            GameObject.Destroy(panelMap[name].gameObject);
            panelMap.Remove(name);
        }

        public void SetLayer(string panelName, int layer)
        {
            if (!panelMap.ContainsKey(panelName))
                return;
            GameObject go = panelMap[panelName];
            if (go != null)
            {
                RectTransform r = go.GetComponent<RectTransform>();
                // layer is 1-based: layer 2 parents the panel under layers[1], the child named
                // layer2. Values outside 1 to 6 fall outside the array.
                r.SetParent(layers[layer - 1], false);
                r.localPosition = Vector3.zero;
                // Zero offsets put the rect's edges on its anchors, so a panel with stretch
                // anchors fills its layer.
                r.offsetMin = Vector2.zero;
                r.offsetMax = Vector2.zero;
                r.localRotation = Quaternion.identity;
                r.localScale = Vector3.one;
            }
        }

        #endregion <UI>

        #region WordUI

        public GameObject CreateWorldUI(string abName, string assetName, int layer)
        {
            abName = abName.ToLower();
            if (!abName.EndsWith(".unity3d"))
                abName += ".unity3d";
            if (worldUIMap.ContainsKey(assetName))
                return worldUIMap[assetName];
            GameObject prefab = ResourceManager.Instance.LoadPrefab(abName, assetName);
            if (prefab == null)
            {
                Debug.LogError("PanelManager: CreateWorldUI::Error >> prefab null   " + assetName + "  " + abName);
                return null;
            }
            GameObject go = GameObject.Instantiate(prefab);
            go.name = assetName;
            go.SetActive(false);
            worldUIMap.Add(assetName, go);
            SetWorldUILayer(assetName, layer);
            return go;
        }

        public void SetWorldUILayer(string panelName, int layer)
        {
            if (!worldUIMap.ContainsKey(panelName))
                return;
            GameObject go = worldUIMap[panelName];
            if (go != null)
            {
                Transform r = go.GetComponent<Transform>();
                // World layers are also 1-based, from 1 to 4. Only position, rotation and scale
                // are reset, because a plain Transform has no offsets.
                r.GetComponent<Transform>().SetParent(worldLayers[layer - 1], false);
                r.localPosition = Vector3.zero;
                r.localRotation = Quaternion.identity;
                r.localScale = Vector3.one;
            }
        }

        public void RemoveWorldUI(string name)
        {
            GameObject.Destroy(worldUIMap[name].gameObject);
            worldUIMap.Remove(name);
        }

        #endregion

        #region UIEffect

        public GameObject CreateEffcet(string abName, string assetName)
        {
            abName = abName.ToLower();
            if (!abName.EndsWith(".unity3d"))
                abName += ".unity3d";
            GameObject prefab = ResourceManager.Instance.LoadPrefab(abName, assetName);
            if (prefab == null)
            {
                Debug.LogError("PanelManager: CreateWorldUI::Error >> prefab null   " + assetName + "  " + abName);
                return null;
            }
            GameObject go = GameObject.Instantiate(prefab);
            go.name = assetName;
            RectTransform r = go.GetComponent<RectTransform>();
            // Effects are not cached, so every call instantiates a new effect; nothing here tracks
            // or removes it.
            r.SetParent(effectContent);
            r.localPosition = Vector3.zero;
            r.offsetMin = Vector2.zero;
            r.offsetMax = Vector2.zero;
            r.localRotation = Quaternion.identity;
            r.localScale = Vector3.one;
            go.SetActive(true);
            return go;
        }
        #endregion <Effect>
    }
}
