using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using NorvaDex.Utility;

namespace NorvaDex.Json
{
    /// <summary>
    /// ToJSON writes the public readable properties of an object. ToObject gives
    /// Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.
    /// </summary>
    public sealed class JSON
    {
        public static readonly JSON Instance = new JSON();

        private readonly Dictionary<Type, List<Getters>> gettersCache = new Dictionary<Type, List<Getters>>();

        private JSON()
        {
        }

        public string ToJSON(object obj)
        {
            StringBuilder sb = new StringBuilder();
            WriteValue(sb, obj);
            return sb.ToString();
        }

        public object ToObject(string json)
        {
            return new Parser(json).ParseValue();
        }

        private void WriteValue(StringBuilder sb, object obj)
        {
            if (obj == null)
                sb.Append("null");
            else if (obj is string || obj is char || obj is Enum)
                WriteString(sb, obj.ToString());
            else if (obj is bool)
                sb.Append((bool)obj ? "true" : "false");
            else if (obj.GetType().IsPrimitive || obj is decimal)
                sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
            else if (obj is IDictionary)
                WriteDictionary(sb, (IDictionary)obj);
            else if (obj is IEnumerable)
                WriteArray(sb, (IEnumerable)obj);
            else
                WriteObject(sb, obj);
        }

        private void WriteObject(StringBuilder sb, object obj)
        {
            sb.Append('{');
            bool first = true;
            foreach (Getters g in GetGetters(obj.GetType()))
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteString(sb, g.Name);
                sb.Append(':');
                WriteValue(sb, g.Getter(obj));
            }
            sb.Append('}');
        }

        private void WriteDictionary(StringBuilder sb, IDictionary dic)
        {
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dic)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteString(sb, entry.Key.ToString());
                sb.Append(':');
                WriteValue(sb, entry.Value);
            }
            sb.Append('}');
        }

        private void WriteArray(StringBuilder sb, IEnumerable list)
        {
            sb.Append('[');
            bool first = true;
            foreach (object item in list)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteValue(sb, item);
            }
            sb.Append(']');
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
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

        /// <summary>
        /// Reads one JSON text; each call to ToObject uses its own parser.
        /// </summary>
        private sealed class Parser
        {
            private readonly string json;
            private int index;

            public Parser(string json)
            {
                this.json = json;
            }

            public object ParseValue()
            {
                SkipWhite();
                char c = json[index];
                switch (c)
                {
                    case '{':
                        return ParseObject();
                    case '[':
                        return ParseArray();
                    case '"':
                        return ParseString();
                    case 't':
                        index += 4;
                        return true;
                    case 'f':
                        index += 5;
                        return false;
                    case 'n':
                        index += 4;
                        return null;
                    default:
                        return ParseNumber();
                }
            }

            private Dictionary<string, object> ParseObject()
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                index++;
                SkipWhite();
                if (json[index] == '}')
                {
                    index++;
                    return dic;
                }
                while (true)
                {
                    SkipWhite();
                    string key = ParseString();
                    SkipWhite();
                    index++; // ':'
                    dic[key] = ParseValue();
                    SkipWhite();
                    if (json[index++] == '}')
                        return dic;
                }
            }

            private List<object> ParseArray()
            {
                List<object> list = new List<object>();
                index++;
                SkipWhite();
                if (json[index] == ']')
                {
                    index++;
                    return list;
                }
                while (true)
                {
                    list.Add(ParseValue());
                    SkipWhite();
                    if (json[index++] == ']')
                        return list;
                }
            }

            private string ParseString()
            {
                StringBuilder sb = new StringBuilder();
                index++;
                while (true)
                {
                    char c = json[index++];
                    if (c == '"')
                        return sb.ToString();
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    c = json[index++];
                    switch (c)
                    {
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            sb.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber));
                            index += 4;
                            break;
                        default: sb.Append(c); break;
                    }
                }
            }

            /// <summary>
            /// Whole numbers become long, others double.
            /// </summary>
            private object ParseNumber()
            {
                int start = index;
                bool isDecimal = false;
                while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
                {
                    if (json[index] == '.' || json[index] == 'e' || json[index] == 'E')
                        isDecimal = true;
                    index++;
                }
                string s = json.Substring(start, index - start);
                if (isDecimal)
                    return double.Parse(s, CultureInfo.InvariantCulture);
                return long.Parse(s, CultureInfo.InvariantCulture);
            }

            private void SkipWhite()
            {
                while (index < json.Length && char.IsWhiteSpace(json[index]))
                    index++;
            }
        }
    }
}
