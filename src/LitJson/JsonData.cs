using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace LitJson
{
    /// <summary>
    /// A parsed JSON value: an object, an array or a plain value.
    /// </summary>
    public class JsonData
    {
        private JToken token;

        internal JsonData(JToken token)
        {
            this.token = token;
        }

        /// <summary>
        /// The member of an object; a missing key throws KeyNotFoundException.
        /// </summary>
        public JsonData this[string prop_name]
        {
            get
            {
                JToken value;
                if (!((JObject)token).TryGetValue(prop_name, out value))
                {
                    throw new KeyNotFoundException("The given key '" + prop_name + "' was not present.");
                }
                return new JsonData(value);
            }
        }

        /// <summary>
        /// The keys of an object, in document order.
        /// </summary>
        public ICollection<string> Keys
        {
            get { return ((IDictionary<string, JToken>)token).Keys; }
        }

        /// <summary>
        /// The value as compact JSON text (a string value quoted).
        /// </summary>
        public string ToJson()
        {
            return token.ToString(Formatting.None);
        }

        /// <summary>
        /// A plain value's own text (a string without quotes).
        /// </summary>
        public override string ToString()
        {
            return token.ToString();
        }
    }
}
