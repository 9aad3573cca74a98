/*
 * Supplies lazily created manager components, each on its own GameObject. The generic base and
 * UpdatePanel create their object on first access to Instance. SoundManager only records the
 * requests it gets in its fields and plays nothing. A coroutine helper lets non-MonoBehaviour code
 * borrow GameManager, and two static helpers cover UI pointer checks and a breadth-first child
 * search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameWork
{
    /// <summary>One GameObject holding T, made on first use.</summary>
    public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
    {
        /// <summary>
        /// The static field belongs to each closed generic type, so every T has its own instance.
        /// </summary>
        private static T instance;

        public static T Instance
        {
            get
            {
                // Unity's overloaded == treats a destroyed component as null, so a destroyed
                // instance is replaced by a fresh GameObject on the next access.
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class GameManager : SingletonBehaviour<GameManager>
    {
        public void DoCoroutine(IEnumerator routine)
        {
            // The coroutine runs on GameManager's object and stops if that object is deactivated
            // or destroyed.
            StartCoroutine(routine);
        }
    }

    public class ThreadManager : SingletonBehaviour<ThreadManager>
    {
    }

    public class ResLoaderManager : SingletonBehaviour<ResLoaderManager>
    {
    }

    /// <summary>Loads the sprite atlases; placeholders need none.</summary>
    public class AtlasLoad : MonoBehaviour
    {
    }

    /// <summary>Plays nothing (no audio device here): it records what it was asked to play.</summary>
    public class SoundManager : SingletonBehaviour<SoundManager>
    {
        public readonly List<string> played = new List<string>();
        public string bgm;
        public float bgmVolume = 1;

        public void Play(string abName, string clipName, bool loop = false)
        {
            // Repeated requests add repeated entries, and the loop flag has no effect on the list.
            played.Add(abName + "/" + clipName);
        }

        public void PlayBgsound(string abName, string clipName, bool loop)
        {
            bgm = abName + "/" + clipName;
        }

        public void Stop(string abName, string clipName, float fadeTime)
        {
            // List.Remove drops only the first matching entry, so after two Play calls one Stop
            // leaves one record.
            played.Remove(abName + "/" + clipName);
        }

        public void GradualChangeBgmVolume(float from, float to, float time)
        {
            bgmVolume = to;
        }
    }

    /// <summary>The loading screen: its progress, and closing after a delay.</summary>
    public class UpdatePanel : MonoBehaviour
    {
        private static UpdatePanel instance;
        public int process;

        public static UpdatePanel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("UpdatePanel").AddComponent<UpdatePanel>();
                }
                return instance;
            }
        }

        public void SetProcess(int value)
        {
            process = value;
        }

        public void CloseWithDelTime(float time)
        {
            // The coroutine runs on this panel, so deactivating the panel before the delay ends
            // stops it.
            StartCoroutine(CloseAfter(time));
        }

        private IEnumerator CloseAfter(float time)
        {
            yield return new WaitForSeconds(time);
            gameObject.SetActive(false);
        }
    }

    public static class AppConst
    {
        public static string SocketAddress = "127.0.0.1";
        public static int SocketPort;
        public static string Platform = "";
    }

    public static class Util
    {
        /// <summary>True when the pointer is over UI.</summary>
        public static bool ClickOnUI()
        {
            // EventSystem.current is null when the scene has no EventSystem, and this call then
            // throws.
            return EventSystem.current.IsPointerOverGameObject();
        }
    }

    public static class TransformExtensions
    {
        /// <summary>The first transform named name below transform, searched breadth first.</summary>
        public static Transform TsFind(this Transform transform, string name)
        {
            // Each level is searched in full before the next, so the shallowest match wins. The
            // root's own name is never compared.
            Queue<Transform> open = new Queue<Transform>();
            open.Enqueue(transform);
            while (open.Count > 0)
            {
                Transform current = open.Dequeue();
                for (int i = 0; i < current.childCount; i++)
                {
                    Transform child = current.GetChild(i);
                    if (child.name == name) return child;
                    open.Enqueue(child);
                }
            }
            // Also the result when the transform has no children.
            return null;
        }
    }
}
