/*
 * Turns objects into JSON text and JSON text into plain containers. ToJSON gets the cached getters
 * for the object's runtime type, has System.Text.Json encode each property name and value, and
 * joins the pairs inside braces; property values are encoded entirely by JsonSerializer. ToObject
 * parses the text with JsonDocument and converts the tree through the recursive ToValue before the
 * document is disposed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.Json;
using NorvaDex.Utility;

namespace NorvaDex.Json
{
    /// <summary>
    /// ToJSON writes the public readable properties of an object. ToObject gives
    /// Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, double, bool or null;
    /// System.Text.Json reads the text and writes the values.
    /// </summary>
    public sealed class JSON
    {
        public static readonly JSON Instance = new JSON();

        /// <summary>
        /// Filled lazily by GetGetters and never cleared.
        /// </summary>
        private readonly Dictionary<Type, List<Getters>> gettersCache = new Dictionary<Type, List<Getters>>();

        private JSON()
        {
        }

        public string ToJSON(object obj)
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (Getters g in GetGetters(obj.GetType()))
            {
                // A length above 1 means a pair already follows the opening brace, so commas go
                // only between pairs. An object with no readable properties gives {}.
                if (sb.Length > 1)
                    sb.Append(',');
                sb.Append(JsonSerializer.Serialize(g.Name)).Append(':');
                // Encoded with the declared property type; a null value is written as null.
                sb.Append(JsonSerializer.Serialize(g.Getter(obj), g.propertyType));
            }
            return sb.Append('}').ToString();
        }

        public object ToObject(string json)
        {
            // ToValue runs inside the using block because JsonElement values are invalid once the
            // document is disposed. Strings and numbers are copied out before that happens.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToValue(doc.RootElement);
            }
        }

        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dic[p.Name] = ToValue(p.Value);
                    return dic;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToValue(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    // Every number comes back as a double, so 3 returns as 3.0, and integers
                    // beyond 2^53 lose precision.
                    return e.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return e.GetBoolean();
                // Null, and any other kind, returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The getters of a type are made once and kept.
        /// </summary>
        private List<Getters> GetGetters(Type type)
        {
            List<Getters> getters;
            if (!gettersCache.TryGetValue(type, out getters))
            {
                getters = new List<Getters>();
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Properties without a public getter, and indexers, are skipped because
                    // neither can be read without arguments.
                    if (p.GetGetMethod() == null || p.GetIndexParameters().Length > 0)
                        continue;
                    Getters g = new Getters();
                    g.Name = p.Name;
                    g.Getter = Reflection.CreateGetMethod(p);
                    g.propertyType = p.PropertyType;
                    getters.Add(g);
                }
                gettersCache[type] = getters;
            }
            return getters;
        }
    }
}
