// Stand-in for NodeCanvas's blackboard (NodeCanvas.Framework), written from the game's use: a component on the graph
// owner's object that holds variables by name, which game code, tasks and BBParameters read (GetValue) and write
// (SetValue); setting a variable that is not there adds it. Values are kept in serialized fields, so a copy made by
// Instantiate keeps them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NodeCanvas.Framework
{
    public interface IBlackboard
    {
        void SetValue(string varName, object value);

        T GetValue<T>(string varName);
    }

    public class Blackboard : MonoBehaviour, IBlackboard, IDescribed
    {
        [SerializeField] private List<Variable> _variables = new List<Variable>();

        public void SetValue(string varName, object value)
        {
            Variable variable = Find(varName);
            if (variable == null)
            {
                _variables.Add(new Variable(varName, value != null ? value.GetType() : typeof(object), value));
                return;
            }
            try
            {
                variable.value = GraphJson.ConvertValue(value, variable.type);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException || e is JsonException)
            {
                Debug.LogWarning($"Blackboard: variable '{varName}' of type {variable.type.Name} now holds a {value.GetType().Name}");
                variable.Retype(value.GetType());
                variable.value = value;
            }
        }

        public T GetValue<T>(string varName)
        {
            if (!TryGetValue(varName, out object value))
            {
                Debug.LogWarning($"Blackboard: no variable '{varName}'");
                return default(T);
            }
            return (T) GraphJson.ConvertValue(value, typeof(T));
        }

        internal bool TryGetValue(string varName, out object value)
        {
            Variable variable = Find(varName);
            value = variable != null ? variable.value : null;
            return variable != null;
        }

        /// <summary>Adds a variable that a graph declares, unless the blackboard has it already.</summary>
        internal void Declare(string varName, Type type, object value)
        {
            if (Find(varName) == null)
            {
                _variables.Add(new Variable(varName, type, value));
            }
        }

        private Variable Find(string varName)
        {
            foreach (Variable variable in _variables)
            {
                if (variable.name == varName)
                {
                    return variable;
                }
            }
            return null;
        }

        string IDescribed.Describe()
        {
            return string.Join(", ", _variables.Select(v => v.name + "=" + Convert.ToString(v.value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>A named, typed value. Kept as JSON (or as an engine object) in serialized fields.</summary>
    [Serializable]
    internal class Variable
    {
        [SerializeField] internal string name;
        [SerializeField] private string _type;
        [SerializeField] private string _json;
        [SerializeField] private Object _object;
        [NonSerialized] private object _value;
        [NonSerialized] private bool _known;

        public Variable()
        {
        }

        internal Variable(string name, Type type, object value)
        {
            this.name = name;
            Retype(type);
            this.value = value;
        }

        internal Type type
        {
            get { return (string.IsNullOrEmpty(_type) ? null : Type.GetType(_type)) ?? typeof(object); }
        }

        internal object value
        {
            get
            {
                if (!_known)
                {
                    _value = !ReferenceEquals(_object, null) ? _object
                        : string.IsNullOrEmpty(_json) ? null
                        : JToken.Parse(_json).ToObject(type, UnitySerialization.Serializer);
                    _known = true;
                }
                return _value;
            }
            set
            {
                _value = value;
                _known = true;
                _object = value as Object;
                _json = null;
                if (ReferenceEquals(_object, null) && value != null)
                {
                    try
                    {
                        _json = JToken.FromObject(value, UnitySerialization.Serializer).ToString(Formatting.None);
                    }
                    catch (JsonException)
                    {
                        // Not serializable: a copy of the blackboard will not have it.
                    }
                }
            }
        }

        internal void Retype(Type newType)
        {
            _type = newType.AssemblyQualifiedName;
        }
    }
}
