using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Small builders for the objects a scene file would hold, the buttons' wiring, and the screen
    /// printed as text.
    /// </summary>
    public static class Widgets
    {
        /// <summary>
        /// What each button calls when pressed, as a scene file wires it.
        /// </summary>
        static readonly Dictionary<GameObject, Action> s_buttons = new Dictionary<GameObject, Action>();

        public static GameObject Obj(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.SetActive(active);
            return go;
        }

        public static GameObject Panel(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.parent = parent;
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return Panel(name, parent, active).AddComponent<T>();
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Image Picture(string name, Transform parent, bool active = true)
        {
            return Add<Image>(name, parent, active);
        }

        public static Sprite Art(string name)
        {
            return Resources.Load<Sprite>(name);
        }

        public static Sprite[] Arts(string prefix, int count)
        {
            return Enumerable.Range(0, count).Select(i => Art(prefix + i)).ToArray();
        }

        public static AudioClip Sound(string name)
        {
            return Resources.Load<AudioClip>(name);
        }

        /// <summary>
        /// A button with its image; pressing it runs onClick.
        /// </summary>
        public static Button Button(string name, Transform parent, Action onClick, bool active = true)
        {
            GameObject go = Panel(name, parent, active);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            s_buttons[go] = onClick;
            return button;
        }

        /// <summary>
        /// The active object of that name, or any object of that name when none is active.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy))
                    found = go;
            }
            return found;
        }

        public static T Find<T>(string name) where T : Component
        {
            GameObject go = Find(name);
            return go == null ? null : go.GetComponent<T>();
        }

        /// <summary>
        /// Presses an active button by name, as a finger on it would; false when there is none.
        /// </summary>
        public static bool Press(string name)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go.name == name && go.activeInHierarchy && s_buttons.TryGetValue(go, out Action onClick))
                {
                    Button button = go.GetComponent<Button>();
                    if (button != null && button.interactable)
                        onClick();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A tap at a screen point: the touch begins and ends over two frames, then lifts.
        /// </summary>
        public static void TapAt(Vector2 screenPoint)
        {
            Engine.SetTouches(new Touch { phase = TouchPhase.Began, position = screenPoint });
            Engine.Step();
            Engine.SetTouches(new Touch { phase = TouchPhase.Ended, position = screenPoint });
            Engine.Step();
            Engine.Step();
        }

        /// <summary>
        /// A tap where the main camera shows the object.
        /// </summary>
        public static bool Tap(string name)
        {
            GameObject go = Find(name);
            Camera camera = UnityEngine.Object.FindObjectOfType<Camera>();
            if (go == null || camera == null)
                return false;
            TapAt(camera.WorldToScreenPoint(go.transform.position));
            return true;
        }

        /// <summary>
        /// The screen as text: the scene, each active panel with its texts and buttons, and what the
        /// stand-ins recorded since the last screen.
        /// </summary>
        public static string Screen(ref int recordedShown)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("== " + Engine.activeSceneName + "  (" + Time.unscaledTime.ToString("0.0") + " s)");
            Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
            List<string> order = new List<string>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                string line = null;
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text.Length > 0)
                    line = go.name + ": \"" + text.text.Replace("\n", " ") + "\"";
                else if (s_buttons.ContainsKey(go))
                    line = "(" + go.name + (go.GetComponent<Button>().interactable ? ")" : ", off)");
                else if (go.name.StartsWith("Panel_") || go.name.StartsWith("Image_"))
                    line = go.name.StartsWith("Image_") ? (go.name + " " + SpriteName(go)).TrimEnd() : string.Empty;
                if (line == null)
                    continue;
                string group = PanelOf(go.transform);
                if (!groups.ContainsKey(group))
                {
                    groups[group] = new List<string>();
                    order.Add(group);
                }
                if (line.Length > 0)
                    groups[group].Add(line);
            }
            foreach (string group in order)
                sb.AppendLine("[" + group + "] " + string.Join("  ", groups[group]));
            List<string> events = Recorded.events;
            if (events.Count > recordedShown)
                sb.AppendLine("recorded: " + string.Join("; ", events.Skip(recordedShown)));
            recordedShown = events.Count;
            return sb.ToString();
        }

        static string SpriteName(GameObject go)
        {
            Image image = go.GetComponent<Image>();
            if (image == null || !image.enabled)
                return "(hidden)";
            string fill = image.fillAmount < 1f ? " " + (int)(image.fillAmount * 100) + "%" : string.Empty;
            return (image.sprite ? "<" + image.sprite.name + ">" : string.Empty) + fill;
        }

        static string PanelOf(Transform t)
        {
            for (; !ReferenceEquals(t, null); t = t.parent)
            {
                if (t.name.StartsWith("Panel_"))
                    return t.name;
            }
            return "screen";
        }
    }
}
