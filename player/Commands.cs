// The player's commands, standing in for a person's keys, clicks and taps: frames N, wait SECONDS, key NAME,
// click PATH, tap PATH, longpress PATH, type PATH TEXT, select PATH N, toggle PATH on|off, slide PATH VALUE,
// dump [PATH], quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class Commands
    {
        private readonly TextWriter _out;

        public Commands(TextWriter output)
        {
            _out = output;
        }

        /// <summary>Runs one command line; false when it says quit.</summary>
        public bool Run(string line)
        {
            string[] words = line.Trim().Split((char[]) null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            string argument = words.Length > 1 ? words[1].Trim() : null;
            switch (words[0])
            {
                case "frames":
                    Engine.Step(int.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    Engine.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Engine.PressKey(argument);
                    Engine.Step();
                    break;
                case "click":
                    Act(argument, false, (go, _) => Pointer.Click(go));
                    break;
                case "tap":
                    Act(argument, false, (go, _) => Gestures.Tap(go));
                    break;
                case "longpress":
                    Act(argument, false, (go, _) => Gestures.LongPress(go));
                    break;
                case "type":
                    Act(argument, true, (go, text) => Pointer.Use<TMP_InputField>(go, input => input.text = text));
                    break;
                case "select":
                    Act(argument, true, (go, n) => go.GetComponents<TMP_Dropdown>().Length > 0
                        ? Pick<TMP_Dropdown>(go, dropdown => dropdown.Show(), dropdown => { dropdown.value = int.Parse(n, CultureInfo.InvariantCulture); dropdown.Hide(); })
                        : Pick<Dropdown>(go, dropdown => dropdown.Show(), dropdown => { dropdown.value = int.Parse(n, CultureInfo.InvariantCulture); dropdown.Hide(); }));
                    break;
                case "toggle":
                    Act(argument, true, (go, state) => Pointer.Use<Toggle>(go, toggle => toggle.isOn = state == "on"));
                    break;
                case "slide":
                    Act(argument, true, (go, value) => Pointer.Use<Slider>(go, slider => slider.value = float.Parse(value, CultureInfo.InvariantCulture)));
                    break;
                case "drag":
                    Drag(argument.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray());
                    break;
                case "dump":
                    _out.Write(Dump(argument));
                    break;
                case "quit":
                    return false;
                default:
                    _out.WriteLine($"Unknown command: {line.Trim()}");
                    break;
            }
            return true;
        }

        /// <summary>Acts on the object at PATH as a person would, then runs one frame; says why when nothing happened.
        /// PATH is quoted when it holds spaces; with a value, the value is the rest of the line.</summary>
        private void Act(string argument, bool hasValue, Func<GameObject, string, string> act)
        {
            string path = argument ?? "", value = null;
            bool quoted = path.StartsWith("\"") && path.IndexOf('"', 1) > 0;
            int end = quoted ? path.IndexOf('"', 1) : hasValue ? path.IndexOf(' ') : -1;
            if (end > 0)
            {
                value = path.Substring(end + 1).Trim();
                path = quoted ? path.Substring(1, end - 1) : path.Substring(0, end);
            }
            GameObject go = Find(path);
            string why = go == null ? $"no object at {path}" : act(go, value);
            if (why != null)
            {
                _out.WriteLine($"Nothing happened: {why}");
            }
            Engine.Step();
        }

        /// <summary>A click opens the dropdown's list, which stays open for a frame; a click on an option picks it and
        /// closes the list.</summary>
        private static string Pick<T>(GameObject go, Action<T> open, Action<T> pick) where T : Selectable
        {
            string why = Pointer.Use(go, open);
            if (why == null)
            {
                Engine.Step();
                why = Pointer.Use(go, pick);
            }
            return why;
        }

        /// <summary>The object at a hierarchy path; a part "Name[N]" is the N-th (from 1) active child of that name, where
        /// several share it (a fork's prompts).</summary>
        private static GameObject Find(string path)
        {
            int open = path.IndexOf('[');
            int close = path.IndexOf(']', open + 1);
            int cut = path.LastIndexOf('/', Math.Max(open, 0));
            if (open < 0 || close < 0 || cut < 0 || !int.TryParse(path.Substring(open + 1, close - open - 1), out int n))
            {
                return Engine.Find(path);
            }
            Transform parent = Engine.Find(path.Substring(0, cut))?.transform;
            string name = path.Substring(cut + 1, open - cut - 1);
            Transform chosen = parent == null ? null : Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
                .Where(child => child.name == name && child.gameObject.activeSelf).Skip(n - 1).FirstOrDefault();
            string rest = path.Substring(close + 1).TrimStart('/');
            return chosen == null || rest.Length == 0 ? chosen?.gameObject : chosen.Find(rest)?.gameObject;
        }

        /// <summary>A finger put down at (x1, y1) on the screen, moved to (x2, y2) and lifted, a frame each.</summary>
        private static void Drag(float[] points)
        {
            var touch = new Touch {fingerId = 0, position = new Vector2(points[0], points[1]), phase = TouchPhase.Began};
            Engine.Touch(touch);
            Engine.Step();
            Vector2 to = new Vector2(points[2], points[3]);
            touch.deltaPosition = to - touch.position;
            touch.position = to;
            touch.phase = TouchPhase.Moved;
            Engine.Touch(touch);
            Engine.Step();
            touch.deltaPosition = Vector2.zero;
            touch.phase = TouchPhase.Ended;
            Engine.Touch(touch);
            Engine.Step();
        }

        /// <summary>The active objects (under PATH, or all by scene) with their components and what they show.</summary>
        public static string Dump(string path = null)
        {
            var text = new StringBuilder();
            if (path != null)
            {
                GameObject go = Find(path);
                if (go == null)
                {
                    text.AppendLine($"No object at {path}");
                }
                else
                {
                    DumpObject(go, 0, text);
                }
                return text.ToString();
            }
            string scene = null;
            foreach ((string sceneName, GameObject root) in Engine.Roots())
            {
                if (sceneName != scene)
                {
                    scene = sceneName;
                    text.AppendLine($"[{scene}]");
                }
                DumpObject(root, 1, text);
            }
            return text.ToString();
        }

        private static void DumpObject(GameObject go, int depth, StringBuilder text)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            var parts = go.GetComponents<Component>().Where(c => !(c is Transform))
                .Select(c => (c as IDescribed)?.Describe() is string shown && shown.Length > 0 ? $"{c.GetType().Name}({shown})" : c.GetType().Name);
            string components = string.Join(", ", parts);
            text.AppendLine(new string(' ', depth * 2) + go.name + (components.Length > 0 ? " : " + components : ""));
            foreach (Transform child in go.transform)
            {
                DumpObject(child.gameObject, depth + 1, text);
            }
        }
    }
}
