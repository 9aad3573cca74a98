// Stands in for the Unity player: builds the tagged scene roots that the hot-fix code finds,
// calls GameEnter.Init, runs the frames, and acts on typed commands the way a person would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GameWork;
using HotFix_Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class Host
    {
        private static GameObject uiRoot;
        private static GameObject wordContent;

        /// <summary>Points the address the code names at this machine, unless already set.</summary>
        public static void Start(bool testLogin, bool playStory)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(NetworkManager.AddressSetting)))
            {
                Environment.SetEnvironmentVariable(NetworkManager.AddressSetting, "127.0.0.1");
            }
            BuildScene();
            GameEnter.LoadWithTest = testLogin;
            GameEnter.PlayStory = playStory;
            GameEnter.Init();
        }

        private static GameObject Root(string name, Transform parent, string tag = null)
        {
            GameObject go = GameObject.CreatePlaceholder(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            return go;
        }

        private static void BuildScene()
        {
            GameObject canvas = Root("Canvas", null);
            uiRoot = Root("UIRoot", canvas.transform, "UIRoot");
            for (int i = 1; i <= 6; i++) Root("layer" + i, uiRoot.transform);
            Root("EffectContent", canvas.transform);
            wordContent = Root("wordContent", null, "wordContent");
            for (int i = 1; i <= 4; i++) Root("layer" + i, wordContent.transform);
            GameObject camera = Root("Main Camera", null, "MainCamera");
            camera.transform.position = GameDefine.CameraDefaultPostion;
            camera.GetComponent<Camera>().orthographic = true;
            camera.AddComponent<CamShakeEffect>();
        }

        /// <summary>One frame: the hot-fix hooks, then the engine's behaviours and coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            PlayerLoop.Advance(deltaTime);
            GameEnter.Update();
            PlayerLoop.Update();
            GameEnter.LateUpdate();
            PlayerLoop.LateUpdate();
            PlayerLoop.EndOfFrame();
        }

        /// <summary>The active object at path; the first part is any object's name.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            Queue<Transform> open = new Queue<Transform>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) open.Enqueue(root.transform);
            while (open.Count > 0)
            {
                Transform current = open.Dequeue();
                if (current.name == parts[0] && current.gameObject.activeInHierarchy)
                {
                    Transform found = Walk(current, parts);
                    if (found != null) return found.gameObject;
                }
                for (int i = 0; i < current.childCount; i++) open.Enqueue(current.GetChild(i));
            }
            return null;
        }

        /// <summary>Follows the names below start without making missing children.</summary>
        private static Transform Walk(Transform start, string[] parts)
        {
            Transform current = start;
            for (int p = 1; p < parts.Length && current != null; p++)
            {
                Transform next = null;
                for (int i = 0; i < current.childCount && next == null; i++)
                {
                    Transform child = current.GetChild(i);
                    if (child.name == parts[p] && child.gameObject.activeInHierarchy) next = child;
                }
                current = next;
            }
            return current;
        }

        /// <summary>Runs one command line; wait and quit are the caller's. Returns what to print.</summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string verb = words[0];
            string rest = words.Length > 1 ? words[1] : "";
            switch (verb)
            {
                case "show":
                    return Show(rest);
                case "click":
                {
                    Toggle toggle = Has<Toggle>(Need(rest).transform);
                    // A toggle flips here even when it is not interactable, whereas a real click
                    // in Unity flips only an active, interactable toggle.
                    if (toggle != null)
                    {
                        toggle.isOn = !toggle.isOn;
                        return "clicked " + rest;
                    }
                    Button button = Has<Button>(Need(rest).transform);
                    if (button == null || !button.interactable) return "not clickable: " + rest;
                    button.onClick.Invoke();
                    return "clicked " + rest;
                }
                case "type":
                {
                    int split = rest.IndexOf(' ');
                    string path = split < 0 ? rest : rest.Substring(0, split);
                    Has<InputField>(Need(path).transform).text = split < 0 ? "" : rest.Substring(split + 1);
                    return "typed into " + path;
                }
                case "trigger":
                {
                    int split = rest.LastIndexOf(' ');
                    GameObject go = Need(rest.Substring(0, split));
                    EventTriggerType type = (EventTriggerType)Enum.Parse(typeof(EventTriggerType), rest.Substring(split + 1));
                    foreach (EventTrigger.Entry entry in Has<EventTrigger>(go.transform).triggers)
                    {
                        // Callbacks get a plain BaseEventData, whereas Unity's event system hands
                        // pointer events a PointerEventData, so a handler that needs pointer data
                        // finds none here.
                        if (entry.eventID == type) entry.callback.Invoke(new BaseEventData(EventSystem.current));
                    }
                    return "triggered " + rest;
                }
                case "slide":
                {
                    int split = rest.LastIndexOf(' ');
                    string path = rest.Substring(0, split);
                    Has<Slider>(Need(path).transform).value = Number(rest.Substring(split + 1));
                    return "slid " + path;
                }
                case "press":
                case "move":
                case "release":
                {
                    string[] xy = rest.Split(' ');
                    // Input.SetMousePosition, Input.SetMouseButton, Input.SetAxis and
                    // EventSystem.SetPointerOverUI are extras of the stub. Unity's Input only
                    // reads the device, and whether the pointer is over UI comes from raycasts,
                    // not from a setter.
                    Input.SetMousePosition(new Vector3(Number(xy[0]), Number(xy[1]), 0));
                    if (verb != "move") Input.SetMouseButton(0, verb == "press");
                    if (verb == "press") EventSystem.SetPointerOverUI(xy.Length > 2 && xy[2] == "ui");
                    return verb + " " + rest;
                }
                case "scroll":
                    Input.SetAxis("Mouse ScrollWheel", Number(rest));
                    return "scroll " + rest;
                default:
                    return "unknown command: " + line;
            }
        }

        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Figure(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static GameObject Need(string path)
        {
            GameObject go = Find(path);
            if (go == null) throw new ArgumentException("nothing shown at " + path);
            return go;
        }

        /// <summary>
        /// The shown objects below path (default: every panel and world object), one a line with
        /// what a person sees on it: texts, input texts, sprites, slider values, world positions.
        /// </summary>
        public static string Show(string path)
        {
            StringBuilder text = new StringBuilder();
            if (path.Length > 0)
            {
                Print(Need(path).transform, path.Substring(0, path.LastIndexOf('/') + 1), text);
                return text.ToString();
            }
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (!root.activeInHierarchy) continue;
                if (root == uiRoot.transform.parent.gameObject || root == wordContent)
                {
                    foreach (Transform layer in Children(root == wordContent ? root.transform : uiRoot.transform))
                    {
                        foreach (Transform panel in Children(layer)) Print(panel, "", text);
                    }
                }
                else if (root.transform.childCount > 0 || Has<SpriteRenderer>(root.transform) != null || Has<Camera>(root.transform) != null)
                {
                    Print(root.transform, "", text);
                }
            }
            return text.ToString();
        }

        private static IEnumerable<Transform> Children(Transform parent)
        {
            List<Transform> children = new List<Transform>();
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).gameObject.activeSelf) children.Add(parent.GetChild(i));
            }
            return children;
        }

        private static void Print(Transform current, string prefix, StringBuilder text)
        {
            string path = prefix + current.name;
            string seen = Describe(current);
            if (seen.Length > 0 || prefix.Length == 0) text.AppendLine(path + seen);
            foreach (Transform child in Children(current)) Print(child, path + "/", text);
        }

        /// <summary>
        /// The component if the object has one and it is enabled (GetComponent would add it to a
        /// placeholder).
        /// </summary>
        private static T Has<T>(Transform current) where T : Component
        {
            foreach (T found in current.GetComponents<T>())
            {
                Behaviour behaviour = found as Behaviour;
                if (behaviour == null || behaviour.enabled) return found;
            }
            return null;
        }

        private static string Describe(Transform current)
        {
            StringBuilder seen = new StringBuilder();
            Text label = Has<Text>(current);
            if (label != null && !string.IsNullOrEmpty(label.text)) seen.Append(" text=\"" + label.text + "\"");
            TextMesh mesh = Has<TextMesh>(current);
            if (mesh != null && !string.IsNullOrEmpty(mesh.text)) seen.Append(" text=\"" + mesh.text + "\"");
            ImageText figure = Has<ImageText>(current);
            if (figure != null && !string.IsNullOrEmpty(figure.text)) seen.Append(" text=\"" + figure.text + "\"");
            InputField input = Has<InputField>(current);
            if (input != null) seen.Append(" input=\"" + input.text + "\"");
            Image image = Has<Image>(current);
            if (image != null && image.sprite != null) seen.Append(" sprite=" + image.sprite.name);
            Slider slider = Has<Slider>(current);
            if (slider != null) seen.Append(" value=" + slider.value.ToString(CultureInfo.InvariantCulture));
            Toggle toggle = Has<Toggle>(current);
            if (toggle != null) seen.Append(" isOn=" + toggle.isOn);
            Button button = Has<Button>(current);
            if (button != null && !button.interactable) seen.Append(" disabled");
            SpriteRenderer render = Has<SpriteRenderer>(current);
            if (render != null && render.sprite != null) seen.Append(" sprite=" + render.sprite.name);
            if (render != null && render.color != Color.white)
            {
                Color c = render.color;
                seen.Append(" color=(" + Figure(c.r) + "," + Figure(c.g) + "," + Figure(c.b) + ")");
            }
            // Walkers (citizens, worker cars, story NPCs) are blank placeholders: only where they are.
            if (render != null && render.sprite != null || Has<MoveCtrl>(current) != null || Has<NpcAnimCtrl>(current) != null)
            {
                Vector3 p = current.position;
                seen.Append(" pos=(" + Figure(p.x) + "," + Figure(p.y) + ")");
            }
            Camera camera = Has<Camera>(current);
            if (camera != null)
            {
                Vector3 c = current.position;
                seen.Append(" camera=(" + Figure(c.x) + "," + Figure(c.y) + ") size=" + Figure(camera.orthographicSize));
            }
            return seen.ToString();
        }
    }
}
