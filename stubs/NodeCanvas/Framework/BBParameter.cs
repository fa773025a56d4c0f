// Stand-in for NodeCanvas's BBParameter<T> (NodeCanvas.Framework), written from the game's use: a task field whose
// value is read from and written to the blackboard variable it is bound to by name, or is its own value when not
// bound. In a graph's JSON: {"name": "Var"} binds it, {"value": 3} (or a bare 3) sets its own value.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;
using UnityEngine;

namespace NodeCanvas.Framework
{
    internal interface IBBParameter
    {
        void Bind(Blackboard blackboard);
        void Read(JToken token, JsonSerializer serializer);
    }

    [Serializable]
    [JsonConverter(typeof(BBParameterConverter))]
    public class BBParameter<T> : IBBParameter
    {
        [SerializeField] private string _name;
        [SerializeField] private T _value;
        [NonSerialized] private Blackboard _blackboard;

        /// <summary>
        /// Only the value is imitated here. NodeCanvas's BBParameter also exposes its bound name
        /// and whether it is set (isNone), which this stub lacks.
        /// </summary>
        public T value
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    return _value;
                }
                if (_blackboard != null && _blackboard.TryGetValue(_name, out object found))
                {
                    return (T) GraphJson.ConvertValue(found, typeof(T));
                }
                return default(T);
            }
            set
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _value = value;
                }
                else if (_blackboard != null)
                {
                    _blackboard.SetValue(_name, value);
                }
            }
        }

        void IBBParameter.Bind(Blackboard blackboard)
        {
            _blackboard = blackboard;
        }

        void IBBParameter.Read(JToken token, JsonSerializer serializer)
        {
            if (token is JObject obj && (obj.ContainsKey("name") || obj.ContainsKey("value")))
            {
                _name = obj.Value<string>("name");
                if (obj.TryGetValue("value", out JToken valueToken))
                {
                    _value = valueToken.ToObject<T>(serializer);
                }
            }
            else if (token.Type != JTokenType.Null)
            {
                _value = token.ToObject<T>(serializer);
            }
        }
    }

    internal static class BBParameters
    {
        /// <summary>Points the BBParameter fields of a task at its owner's blackboard.</summary>
        internal static void Bind(object task, Blackboard blackboard)
        {
            for (Type t = task.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(IBBParameter).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    var parameter = (IBBParameter) field.GetValue(task);
                    if (parameter == null && !field.FieldType.IsAbstract)
                    {
                        parameter = (IBBParameter) Activator.CreateInstance(field.FieldType);
                        field.SetValue(task, parameter);
                    }
                    parameter?.Bind(blackboard);
                }
            }
        }
    }

    internal class BBParameterConverter : JsonConverter
    {
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IBBParameter).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            var parameter = (IBBParameter) Activator.CreateInstance(objectType);
            parameter.Read(token, serializer);
            return parameter;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
