// The start program standing in for the Unity player: its screen and input device (show, click, type, drag), by object path from the root.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
    public static class Terminal
    {
        /// <summary>The active root objects, by name (stable order).</summary>
        static List<Transform> Roots()
        {
            List<Transform> roots = new List<Transform>();
            UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(Transform));
            foreach (UnityEngine.Object o in all)
            {
                Transform t = o as Transform;
                if (t != null && t.parent == null && t.gameObject.activeInHierarchy)
                    roots.Add(t);
            }
            roots.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
            return roots;
        }

        /// <summary>The active children that can be seen: NGUI draws nothing, and its touches hit nothing, under a scale of zero (a popup tweened shut)
        /// or in a panel faded out to alpha zero.</summary>
        static List<Transform> ActiveChildren(Transform t)
        {
            List<Transform> list = new List<Transform>();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                UIPanel panel = Get<UIPanel>(Components(c.gameObject));
                if (c.gameObject.activeSelf && c.localScale.x != 0f && c.localScale.y != 0f && (panel == null || panel.alpha > 0.001f)) list.Add(c);
            }
            return list;
        }

        /// <summary>The segment names of a list of siblings: a repeated name gets "#2", "#3" … in order.</summary>
        static List<string> SegmentNames(List<Transform> siblings)
        {
            Dictionary<string, int> seen = new Dictionary<string, int>();
            List<string> names = new List<string>();
            foreach (Transform t in siblings)
            {
                int n;
                seen.TryGetValue(t.name, out n);
                n++;
                seen[t.name] = n;
                names.Add(n == 1 ? t.name : t.name + "#" + n);
            }
            return names;
        }

        /// <summary>The active object at PATH ("Root/child/child"), or null.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Trim('/').Split('/');
            List<Transform> level = Roots();
            Transform found = null;
            foreach (string part in parts)
            {
                List<string> names = SegmentNames(level);
                int i = names.IndexOf(part);
                if (i < 0) return null;
                found = level[i];
                level = ActiveChildren(found);
            }
            return found != null ? found.gameObject : null;
        }

        static List<Component> Components(GameObject go)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in go.GetComponents<Component>())
                if (c != null) list.Add(c);
            return list;
        }

        static T Get<T>(List<Component> comps) where T : Component
        {
            foreach (Component c in comps)
                if (c is T) return (T)c;
            return null;
        }

        /// <summary>True when a tap on the object does something: NGUI's listeners, a collider, or a script with OnClick.</summary>
        static bool IsClickable(List<Component> comps)
        {
            foreach (Component c in comps)
            {
                if (c is UIButton || c is UIEventListener || c is BoxCollider) return true;
                if (c is MonoBehaviour && c.GetType().GetMethod("OnClick",
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null)
                    return true;
            }
            return false;
        }

        /// <summary>A button set off (UIButton.isEnabled = false): NGUI turns its collider off, so a tap reaches nothing.</summary>
        static bool Disabled(List<Component> comps)
        {
            UIButton button = Get<UIButton>(comps);
            return button != null && button.enabled && !button.isEnabled;
        }

        /// <summary>Each active object that shows text or can be clicked or dragged, one a line: PATH [click] [off] [drag] [input] "text".</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            List<Transform> roots = Roots();
            List<string> names = SegmentNames(roots);
            for (int i = 0; i < roots.Count; i++)
                Walk(roots[i], names[i], sb);
            return sb.ToString().TrimEnd('\n');
        }

        static void Walk(Transform t, string path, StringBuilder sb)
        {
            List<Component> comps = Components(t.gameObject);
            UILabel label = Get<UILabel>(comps);
            UIInput input = Get<UIInput>(comps);
            bool off = Disabled(comps);
            bool click = !off && IsClickable(comps);
            bool drag = Get<UIDragDropItem>(comps) != null;
            string text = label != null ? label.text : null;
            if (input != null || click || off || drag || !string.IsNullOrEmpty(text))
            {
                sb.Append(path);
                if (click) sb.Append(" [click]");
                if (off) sb.Append(" [off]");
                if (drag) sb.Append(" [drag]");
                if (input != null) sb.Append(" [input] \"").Append(Escape(input.value)).Append('"');
                else if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(Escape(text)).Append('"');
                sb.Append('\n');
            }
            List<Transform> children = ActiveChildren(t);
            List<string> names = SegmentNames(children);
            for (int i = 0; i < children.Count; i++)
                Walk(children[i], path + "/" + names[i], sb);
        }

        static string Escape(string s)
        {
            return (s ?? string.Empty).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
        }

        /// <summary>A tap on the object: NGUI sends it OnPress(true), OnPress(false), then the OnClick message.</summary>
        public static string Click(string path)
        {
            GameObject go = Find(path);
            if (go == null) return "no active object at " + path;
            if (Disabled(Components(go))) return "clicked " + path + " (the button is off: nothing happens)";
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            EngineRuntime.EndInput();
            return "clicked " + path;
        }

        /// <summary>A drag of the object onto the target: NGUI sends it OnPress(true) and OnDragStart, then, with the target under the touch,
        /// OnDragEnd (UIDragDropItem drops onto the hovered object), OnPress(false), and OnDrop to the target.</summary>
        public static string Drag(string path, string targetPath)
        {
            GameObject go = Find(path), target = Find(targetPath);
            if (go == null) return "no active object at " + path;
            if (target == null) return "no active object at " + targetPath;
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnDragStart", null);
            GameObject hovered = UICamera.hoveredObject;
            UICamera.hoveredObject = target;
            try { go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver); }
            finally { UICamera.hoveredObject = hovered; }
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(target, "OnDrop", go);
            EngineRuntime.EndInput();
            return "dragged " + path + " to " + targetPath;
        }

        /// <summary>Typing into an input field sets its value (NGUI raises onChange), and the keyboard's Done submits it (onSubmit).</summary>
        public static string Type(string path, string text)
        {
            GameObject go = Find(path);
            if (go == null) return "no active object at " + path;
            UIInput input = Get<UIInput>(Components(go));
            if (input == null) return "no input at " + path;
            input.value = text;
            input.Submit();
            EngineRuntime.EndInput();
            return "typed " + path;
        }
    }
}
