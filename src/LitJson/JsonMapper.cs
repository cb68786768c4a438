using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LitJson
{
    /// <summary>
    /// Maps JSON text to objects. The parsing is Newtonsoft.Json's; objects are filled field by
    /// field, public and private, by name, so configs get the keys they keep in private fields.
    /// Keys without a field are ignored; string values stay as written (no date parsing).
    /// </summary>
    public class JsonMapper
    {
        static JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            DateParseHandling = DateParseHandling.None
        };

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static JsonData ToObject(string json)
        {
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return new JsonData(JToken.ReadFrom(reader));
        }

        /// <summary>
        /// Gives every instance field, public or not, as a member; properties are left out.
        /// </summary>
        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return new List<MemberInfo>(objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
