// Stand-in for how NodeCanvas stores its graphs, written from the game's use: the JSON that FSM and BehaviourTree
// assets are read from (Resources/<path>.json), with the game's task classes, conditions and blackboard variables.
//
// An FSM:
//   {
//     "variables": {"GotoBuild": {"type": "bool", "value": false},
//                   "mySpriteListEnum": {"type": "RensaNix.SyreTia.Map.SpriteListEnum", "value": "EndCell"},
//                   "BeforeMoving": 0},
//     "start": "Init",
//     "states": [
//       {"name": "Init", "actions": [{"type": "RensaNix.SyreTia.Procedure.Main.Actions.ProcedureInit"}]},
//       {"name": "Battle", "fsm": {...an FSM in this format...}},
//       {"name": "Moving", "fsm": "Procedure/Moving"}
//     ],
//     "transitions": [
//       {"from": "Init", "to": "Prepare"},
//       {"from": "Idle", "to": "ThrowDice", "event": "IdleSpaceDown"},
//       {"from": "RoundStart", "to": "PlayerAction",
//        "condition": {"type": "RensaNix.SyreTia.Procedure.Main.Conditions.CheckRound", "RoleType": "Player"}},
//       {"from": "MainMenu", "to": "BuildUp", "condition": {"variable": "GotoBuild", "value": true}},
//       {"from": "*", "to": "GameOver", "event": "ConfirmDie"}
//     ]
//   }
// - variables: declared on the owner's Blackboard when the graph is set on it, unless already there; each is
//   {"type": T, "value": v} (T: bool, int, float, double, long, string, or a full type name such as an enum's;
//   an enum value by name or number) or a bare bool, whole number (int), number (float) or string.
// - states: a state runs its actions side by side (each starts with OnExecute on entering); it has finished when
//   all its actions have ended (EndAction; a state with no actions at once). A state may run a nested FSM instead,
//   inline or by Resources path; it has finished when the nested FSM reaches a state with no transitions out of it
//   and that state has finished. "start" names the first state (default: the first listed).
// - transitions, tried in the order listed, from the current state ("*": from any state but the target):
//   with "event", taken when that event is sent (and the condition, if any, holds); with only "condition", taken
//   when it holds (checked each frame); with neither, taken when the state has finished. Events go to the outer
//   FSM first, then to the nested one in its current state. An event sent while the FSM is changing state (from
//   OnExecute or OnStop) is handled once the change is done, by the state then current. An event with no
//   transition for it is dropped.
// A behaviour tree:
//   {
//     "repeat": true,
//     "variables": {"LastTossCount": 0, "LastSettleResult": 0},
//     "root": {"selector": [
//       {"sequencer": [
//         {"condition": {"type": "RensaNix.SyreTia.Battle.AI.Conditions.CheckHpPercent", "HpPercent": 0.5}},
//         {"action": {"type": "RensaNix.SyreTia.AI.Actions.HealSelf"}}]},
//       {"action": {"type": "RensaNix.SyreTia.AI.Actions.TossAllHandDices"}}]}
//   }
// - nodes: {"sequencer": [nodes]} (children in turn while they succeed), {"selector": [nodes]} (children in turn
//   until one succeeds), {"action": task} (Running until the action ends, then Success or Failure as it ended),
//   {"condition": condition} (Success when it holds).
// - The tree is ticked once a frame while running; a child that is Running makes its parents Running, and the
//   next tick goes on from it. When the root has finished, the tree starts over on the next frame ("repeat", as
//   by default) or stops.
// Tasks and conditions:
// - a task: {"type": full class name, then its fields}: public or [SerializeField] fields, read as Unity
//   serializes them; a BBParameter field is {"name": "Var"} (bound to that blackboard variable) or {"value": v}.
// - a condition: a condition task ({"type": ..., fields, "invert": true to negate it}), a blackboard check
//   {"variable": "Var", "compare": "==" (default), "!=", "<", "<=", ">" or ">=", "value": v}, or an array of
//   conditions that must all hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Stubs
{
    internal static class GraphJson
    {
        private static readonly Dictionary<string, Type> Aliases = new Dictionary<string, Type>
        {
            {"bool", typeof(bool)}, {"int", typeof(int)}, {"float", typeof(float)}, {"double", typeof(double)},
            {"long", typeof(long)}, {"string", typeof(string)}, {"object", typeof(object)},
        };

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        private static readonly string[] Comparisons = {"==", "!=", "<", "<=", ">", ">="};

        /// <summary>A type by its full name (a nested type with '+' or '.'), in any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (Aliases.TryGetValue(name, out Type type) || Types.TryGetValue(name, out type))
            {
                return type;
            }
            type = Type.GetType(name, false);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (type != null)
                {
                    break;
                }
                type = assembly.GetType(name, false);
            }
            int dot = name.LastIndexOf('.');
            if (type == null && dot > 0)
            {
                type = FindType(name.Substring(0, dot))?.GetNestedType(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (type != null)
            {
                Types[name] = type;
            }
            return type;
        }

        internal static JsonException Error(string where, string message)
        {
            return new JsonException($"{where}: {message}");
        }

        /// <summary>The objects of an array property (none when it is missing).</summary>
        internal static IEnumerable<JObject> Objects(JObject json, string key, string where)
        {
            JToken token = json[key];
            if (token == null || token.Type == JTokenType.Null)
            {
                return Enumerable.Empty<JObject>();
            }
            if (!(token is JArray array) || array.Any(item => !(item is JObject)))
            {
                throw Error(where, $"\"{key}\" is a list of objects");
            }
            return array.Cast<JObject>();
        }

        /// <summary>Makes a task of the class named by "type", its fields read from the rest, and adds it to the graph.</summary>
        internal static Task CreateTask(JToken spec, Type baseType, string where, Graph graph)
        {
            if (!(spec is JObject json))
            {
                throw Error(where, "a task is an object with a \"type\"");
            }
            string typeName = json.Value<string>("type");
            Type type = FindType(typeName);
            if (type == null)
            {
                throw Error(where, $"no task class '{typeName}'");
            }
            if (!baseType.IsAssignableFrom(type) || type.IsAbstract)
            {
                throw Error(where, $"{typeName} is not a {baseType.Name}");
            }
            var task = (Task) Activator.CreateInstance(type, true);
            try
            {
                using (JsonReader reader = json.CreateReader())
                {
                    UnitySerialization.Serializer.Populate(reader, task);
                }
            }
            catch (JsonException e)
            {
                throw Error(where, $"{typeName}: {e.Message}");
            }
            UnitySerialization.FillData(task);
            graph.tasks.Add(task);
            return task;
        }

        /// <summary>A condition: a condition task, a blackboard check, or a list of them that must all hold.</summary>
        internal static GraphCheck ReadCheck(JToken spec, string where, Graph graph)
        {
            switch (spec)
            {
                case JArray array:
                    return new AllCheck(array.Select((item, i) => ReadCheck(item, $"{where}[{i}]", graph)).ToList());
                case JObject json when json.ContainsKey("variable"):
                    string comparison = json.Value<string>("compare") ?? "==";
                    if (!Comparisons.Contains(comparison))
                    {
                        throw Error(where, $"unknown comparison '{comparison}'");
                    }
                    var check = new VariableCheck(json.Value<string>("variable"), comparison, json["value"] ?? JValue.CreateNull());
                    graph.checks.Add(check);
                    return check;
                case JObject json:
                    var task = (ConditionTask) CreateTask(json, typeof(ConditionTask), where, graph);
                    return new TaskCheck(task, json.Value<bool?>("invert") ?? false);
            }
            throw Error(where, "a condition is an object or a list");
        }

        /// <summary>The variables a graph declares: {"Name": {"type": T, "value": v}} or {"Name": v}.</summary>
        internal static void ReadVariables(JObject graphJson, List<DeclaredVariable> into)
        {
            JToken token = graphJson["variables"];
            if (token == null || token.Type == JTokenType.Null)
            {
                return;
            }
            if (!(token is JObject variables))
            {
                throw Error("variables", "an object of name: value");
            }
            foreach (JProperty property in variables.Properties())
            {
                string where = "variable " + property.Name;
                Type type;
                JToken value;
                if (property.Value is JObject spec && spec.ContainsKey("type"))
                {
                    type = FindType(spec.Value<string>("type"));
                    if (type == null)
                    {
                        throw Error(where, $"no type '{spec.Value<string>("type")}'");
                    }
                    value = spec["value"];
                }
                else
                {
                    value = property.Value;
                    switch (value.Type)
                    {
                        case JTokenType.Boolean:
                            type = typeof(bool);
                            break;
                        case JTokenType.Integer:
                            type = typeof(int);
                            break;
                        case JTokenType.Float:
                            type = typeof(float);
                            break;
                        case JTokenType.String:
                            type = typeof(string);
                            break;
                        default:
                            throw Error(where, "give it as {\"type\": ..., \"value\": ...}");
                    }
                }
                var variable = new DeclaredVariable(property.Name, type, value);
                try
                {
                    variable.InitialValue();
                }
                catch (Exception e) when (e is JsonException || e is ArgumentException || e is FormatException)
                {
                    throw Error(where, e.Message);
                }
                into.Add(variable);
            }
        }

        /// <summary>A value as the given type: JSON read into it, enums from names or numbers, numbers converted.</summary>
        internal static object ConvertValue(object value, Type type)
        {
            if (value is JToken token)
            {
                return token.Type == JTokenType.Null ? ConvertValue(null, type) : token.ToObject(type, UnitySerialization.Serializer);
            }
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return value is string text ? Enum.Parse(type, text) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (value is Enum && typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(Convert.ToInt64(value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException($"a {value.GetType().Name} is not a {type.Name}");
        }
    }

    /// <summary>A variable a graph declares, with its type and initial value.</summary>
    internal sealed class DeclaredVariable
    {
        internal readonly string name;
        internal readonly Type type;
        private readonly JToken _value;

        internal DeclaredVariable(string name, Type type, JToken value)
        {
            this.name = name;
            this.type = type;
            _value = value;
        }

        internal object InitialValue()
        {
            return GraphJson.ConvertValue(_value, type);
        }
    }

    /// <summary>A condition of a transition or a condition node.</summary>
    internal abstract class GraphCheck
    {
        internal virtual void Bind(GraphOwner owner)
        {
        }

        internal abstract bool Evaluate();
    }

    internal sealed class TaskCheck : GraphCheck
    {
        private readonly ConditionTask _task;
        private readonly bool _invert;

        internal TaskCheck(ConditionTask task, bool invert)
        {
            _task = task;
            _invert = invert;
        }

        internal override bool Evaluate()
        {
            return _task.CheckTask() != _invert;
        }
    }

    internal sealed class AllCheck : GraphCheck
    {
        private readonly List<GraphCheck> _checks;

        internal AllCheck(List<GraphCheck> checks)
        {
            _checks = checks;
        }

        internal override bool Evaluate()
        {
            return _checks.All(check => check.Evaluate());
        }
    }

    /// <summary>Compares a blackboard variable with a value.</summary>
    internal sealed class VariableCheck : GraphCheck
    {
        private readonly string _variable;
        private readonly string _comparison;
        private readonly JToken _value;
        private GraphOwner _owner;
        private bool _warned;

        internal VariableCheck(string variable, string comparison, JToken value)
        {
            _variable = variable;
            _comparison = comparison;
            _value = value;
        }

        internal override void Bind(GraphOwner owner)
        {
            _owner = owner;
        }

        internal override bool Evaluate()
        {
            object current = null;
            if (_owner == null || !_owner.blackboardComponent.TryGetValue(_variable, out current))
            {
                Warn($"no variable '{_variable}'");
                return false;
            }
            object expected;
            try
            {
                expected = current == null ? _value.ToObject<object>() : GraphJson.ConvertValue(_value, current.GetType());
            }
            catch (Exception e) when (e is JsonException || e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                Warn($"can't compare '{_variable}' with {_value}: {e.Message}");
                return false;
            }
            switch (_comparison)
            {
                case "==":
                    return Equals(current, expected);
                case "!=":
                    return !Equals(current, expected);
            }
            if (current == null || expected == null)
            {
                return false;
            }
            int order = Number(current).CompareTo(Number(expected));
            switch (_comparison)
            {
                case "<":
                    return order < 0;
                case "<=":
                    return order <= 0;
                case ">":
                    return order > 0;
                default:
                    return order >= 0;
            }
        }

        private static double Number(object value)
        {
            return value is Enum ? Convert.ToInt64(value, CultureInfo.InvariantCulture) : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        private void Warn(string message)
        {
            if (!_warned)
            {
                _warned = true;
                Debug.LogWarning("Graph condition: " + message);
            }
        }
    }
}
