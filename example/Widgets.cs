using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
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

        /// <summary>
        /// What each object's pointer-down and pointer-up triggers call, as a scene file wires them.
        /// </summary>
        static readonly Dictionary<GameObject, Action[]> s_triggers = new Dictionary<GameObject, Action[]>();

        /// <summary>
        /// The objects that catch touches, as their images in a scene file would. Nothing here has a
        /// layout, so each covers the whole screen, as the panels that cover the room do.
        /// </summary>
        static readonly HashSet<GameObject> s_touchAreas = new HashSet<GameObject>();

        /// <summary>
        /// Pixels a touch moves before its drag begins, the engine's default.
        /// </summary>
        const float DRAG_THRESHOLD = 10f;

        /// <summary>
        /// Frames in which a drag moves, between its Began and Ended frames.
        /// </summary>
        const int DRAG_FRAMES = 5;

        static Vector2 s_touchBegan;
        static Vector2 s_touchLast;
        static GameObject s_pressed;
        static IBeginDragHandler s_dragHandler;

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
        /// Marks an object as catching touches over the whole screen.
        /// </summary>
        public static GameObject Cover(GameObject go)
        {
            s_touchAreas.Add(go);
            return go;
        }

        /// <summary>
        /// Wires an object's pointer-down and pointer-up triggers.
        /// </summary>
        public static void Triggers(GameObject go, Action onDown, Action onUp)
        {
            s_triggers[go] = new[] { onDown, onUp };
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
        /// Presses an active button by name, as a finger on it would: the one drawn on top, the
        /// last in scene order; false when there is none.
        /// </summary>
        public static bool Press(string name)
        {
            GameObject pressed = null;
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go.name == name && go.activeInHierarchy && s_buttons.ContainsKey(go))
                    pressed = go;
            }
            if (pressed == null)
                return false;
            if (pressed.GetComponent<Button>().interactable)
                s_buttons[pressed]();
            return true;
        }

        /// <summary>
        /// A tap at a screen point: the touch begins and ends over two frames, then lifts.
        /// </summary>
        public static void TapAt(Vector2 screenPoint)
        {
            TouchFrame(TouchPhase.Began, screenPoint);
            TouchFrame(TouchPhase.Ended, screenPoint);
            Lift();
        }

        /// <summary>
        /// A drag between two screen points: the touch begins, moves over a few frames, ends, then
        /// lifts.
        /// </summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            TouchFrame(TouchPhase.Began, from);
            for (int i = 1; i <= DRAG_FRAMES; i++)
                TouchFrame(TouchPhase.Moved, Vector2.Lerp(from, to, (float)i / DRAG_FRAMES));
            TouchFrame(TouchPhase.Ended, to);
            Lift();
        }

        /// <summary>
        /// One frame of the touch, handed on as the engine's event system does: the touch is over
        /// UI while a touch area is active; pointer-down and pointer-up go to the first object with
        /// triggers from the topmost area up, and the drag's beginning to the first drag handler.
        /// </summary>
        static void TouchFrame(TouchPhase phase, Vector2 position)
        {
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : position - s_touchLast;
            s_touchLast = position;
            Engine.SetTouches(new Touch { phase = phase, position = position, deltaPosition = delta });
            GameObject area = null;
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go.activeInHierarchy && s_touchAreas.Contains(go))
                    area = go;
            }
            if (EventSystem.current != null)
                EventSystem.current.pointerOverUI = area != null;

            if (phase == TouchPhase.Began)
            {
                s_touchBegan = position;
                s_pressed = null;
                s_dragHandler = null;
                for (Transform t = area ? area.transform : null; t != null; t = t.parent)
                {
                    if (s_pressed == null && s_triggers.ContainsKey(t.gameObject))
                        s_pressed = t.gameObject;
                    s_dragHandler = s_dragHandler ?? t.GetComponent<IBeginDragHandler>();
                }
                if (s_pressed != null)
                    s_triggers[s_pressed][0]();
            }
            else if (phase == TouchPhase.Moved && s_dragHandler != null && Vector3.Distance(s_touchBegan, position) >= DRAG_THRESHOLD)
            {
                s_dragHandler.OnBeginDrag(new PointerEventData { position = position, delta = delta });
                s_dragHandler = null;
            }
            else if (phase == TouchPhase.Ended && s_pressed != null)
            {
                s_triggers[s_pressed][1]();
            }
            Engine.Step();
        }

        /// <summary>
        /// The frame after the finger lifts: no touch, so none is over UI.
        /// </summary>
        static void Lift()
        {
            if (EventSystem.current != null)
                EventSystem.current.pointerOverUI = false;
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
