// The player's commands, standing in for a person's keys, clicks and taps: frames N, wait SECONDS, key NAME,
// dump [PATH], quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Stubs;
using UnityEngine;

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

        /// <summary>The active objects (under PATH, or all by scene) with their components and what they show.</summary>
        public static string Dump(string path = null)
        {
            var text = new StringBuilder();
            if (path != null)
            {
                GameObject go = Engine.Find(path);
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
                .Select(c => c is IDescribed described ? $"{c.GetType().Name}({described.Describe()})" : c.GetType().Name);
            string components = string.Join(", ", parts);
            text.AppendLine(new string(' ', depth * 2) + go.name + (components.Length > 0 ? " : " + components : ""));
            foreach (Transform child in go.transform)
            {
                DumpObject(child.gameObject, depth + 1, text);
            }
        }
    }
}
