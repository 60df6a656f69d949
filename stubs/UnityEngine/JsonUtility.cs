// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // Unity's rules, worked by Newtonsoft.Json: public fields and [SerializeField] non-public fields
    // (not static, readonly or [NonSerialized]), no properties; enums as numbers; an Object reference
    // is written as its instance id and not read back.
    public static class JsonUtility
    {
        /// <summary>
        /// Dictionary fields are written and read here through Newtonsoft.Json's own handling,
        /// while Unity's JsonUtility leaves dictionaries out.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new ObjectReferenceConverter() },
        };

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            StringWriter text = new StringWriter();
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                writer.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                writer.Indentation = 4;
                JsonSerializer.Create(settings).Serialize(writer, obj);
            }
            return text.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            // A type derived from Object is built by Newtonsoft.Json here, while Unity's FromJson
            // throws for MonoBehaviour and ScriptableObject types.
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    List<MemberInfo> declared = new List<MemberInfo>();
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                            continue;
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                            declared.Add(field);
                    }
                    members.InsertRange(0, declared);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        class ObjectReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue(value == null ? 0 : ((Object)value).GetInstanceID());
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                reader.Skip();
                return existingValue;
            }
        }
    }
}
