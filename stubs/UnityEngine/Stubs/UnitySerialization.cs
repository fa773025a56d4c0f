// Stand-in for Unity's serialization, written from the game's use: which fields Unity keeps (public or
// [SerializeField], not [NonSerialized], of a serializable type), data assets read from JSON into them, the
// copy that Instantiate makes of them, and the empty values Unity gives such fields (lists, strings, classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.Playables;
using Object = UnityEngine.Object;

namespace Stubs
{
    /// <summary>An asset that reads its own JSON (a NodeCanvas graph, say) instead of having its fields filled.</summary>
    public interface IJsonAsset
    {
        void ReadJson(string json);
    }

    public static class UnitySerialization
    {
        private static readonly Dictionary<Type, List<FieldInfo>> FieldCache = new Dictionary<Type, List<FieldInfo>>();

        public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Converters = {new UnityObjectConverter()},
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        });

        /// <summary>The fields that Unity serializes on this type and its bases.</summary>
        public static List<FieldInfo> SerializedFields(Type type)
        {
            if (FieldCache.TryGetValue(type, out List<FieldInfo> cached))
            {
                return cached;
            }
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) ||
                        !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || !IsSerializable(field.FieldType))
                    {
                        continue;
                    }
                    fields.Add(field);
                }
            }
            FieldCache[type] = fields;
            return fields;
        }

        public static bool IsSerializable(Type type)
        {
            // Any enum is accepted here whatever its underlying type, while Unity keeps only enums
            // of 32 bits or smaller.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                // A one-dimensional array whose elements are themselves arrays or lists is
                // accepted here, unlike Unity, which does not serialize nested containers such as
                // jagged arrays.
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A list of lists or of arrays is accepted as well, where Unity leaves such a
                // nested container field unserialized.
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract || type.IsGenericTypeDefinition)
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) || (type.IsValueType && type.Namespace == "UnityEngine");
        }

        /// <summary>A serializable class of the game's (not an engine object, string or collection).</summary>
        public static bool IsPlainClass(Type type)
        {
            return type.IsClass && type != typeof(string) && !type.IsArray && !typeof(Object).IsAssignableFrom(type) &&
                   !IsList(type) && IsSerializable(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        public static bool IsArt(Type type)
        {
            return typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type) ||
                   typeof(PlayableAsset).IsAssignableFrom(type) ||
                   type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        /// <summary>A blank stand-in for art that is not here: a named object, or a prefab with the component asked for.</summary>
        public static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Engine.MakePrefab(name);
                return type == typeof(GameObject) ? (Object) prefab : prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            var placeholder = (Object) Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        public static Object ReadAsset(string json, Type type, string name)
        {
            var asset = (Object) Activator.CreateInstance(type, true);
            asset.name = name;
            if (asset is IJsonAsset jsonAsset)
            {
                jsonAsset.ReadJson(json);
            }
            else
            {
                using (var reader = new JsonTextReader(new System.IO.StringReader(json)))
                {
                    Serializer.Populate(reader, asset);
                }
            }
            FillData(asset);
            return asset;
        }

        /// <summary>Gives null serialized strings, lists, arrays and plain classes the empty values Unity gives them.</summary>
        public static void FillData(object target, int depth = 0)
        {
            if (target == null || depth > 10)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);
                if (value == null)
                {
                    value = EmptyValue(type);
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
                if (value != null && IsPlainClass(type))
                {
                    FillData(value, depth + 1);
                }
                else if (value is IList list && !(value is Array && type.GetElementType().IsValueType))
                {
                    foreach (object item in list)
                    {
                        if (item != null && IsPlainClass(item.GetType()))
                        {
                            FillData(item, depth + 1);
                        }
                    }
                }
            }
        }

        public static object EmptyValue(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (IsList(type) || IsPlainClass(type))
            {
                return Activator.CreateInstance(type, true);
            }
            return null;
        }

        /// <summary>Copies the serialized fields as Instantiate does: collections and plain classes deeply,
        /// engine objects re-pointed through remap.</summary>
        public static void CopyFields(object from, object to, Func<Object, Object> remap)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
            {
                field.SetValue(to, Copy(field.GetValue(from), remap, 0));
            }
        }

        private static object Copy(object value, Func<Object, Object> remap, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return remap(obj);
                case string _:
                    return value;
                case Array array:
                {
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        copy.SetValue(Copy(array.GetValue(i), remap, depth + 1), i);
                    }
                    return copy;
                }
            }
            Type type = value.GetType();
            if (IsList(type))
            {
                var copy = (IList) Activator.CreateInstance(type);
                foreach (object item in (IList) value)
                {
                    copy.Add(Copy(item, remap, depth + 1));
                }
                return copy;
            }
            if (type.IsClass && depth < 10 && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, remap);
                (value as UnityEngine.Events.UnityEventBase)?.CopyPersistentTo((UnityEngine.Events.UnityEventBase) copy, remap);
                return copy;
            }
            return value;
        }

        private class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return SerializedFields(objectType).ConvertAll(f => (MemberInfo) f);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract)
                {
                    contract.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                }
                return contract;
            }
        }

        /// <summary>An engine object inside data: a path or name (loaded from Resources, or a placeholder for
        /// art), or an inline object read into a new instance.</summary>
        private class UnityObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                switch (token.Type)
                {
                    case JTokenType.Null:
                        return null;
                    case JTokenType.String:
                        string path = token.Value<string>();
                        // A reference that loads nothing becomes a blank placeholder object for
                        // art types, named by the path, where Unity would leave a missing
                        // reference that compares equal to null.
                        return Resources.Load(path, objectType) ?? (IsArt(objectType) ? Placeholder(objectType, path) : null);
                    case JTokenType.Object:
                        return ReadAsset(token.ToString(), objectType, objectType.Name);
                }
                throw new JsonSerializationException($"Can't read {objectType} from {token.Type}");
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(value == null ? null : ((Object) value).name);
            }
        }
    }
}
