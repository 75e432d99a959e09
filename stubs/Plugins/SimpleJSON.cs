// Stands in for the SimpleJSON library (JSON.Parse and reading JSONNode values); System.Text.Json does the parsing.
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    // A node of a parsed text. Leaves are read as text, as the library does: a number, true/false or null
    // has its token as Value, and ToString() of any leaf is that text in quotes. A key or index that isn't
    // there gives a "missing" node: Value "", AsInt 0, AsBool false, Count 0, ToString() "", == null true.
    public class JSONNode
    {
        private static readonly JSONNode missing = new JSONNode(default(JsonElement), true);

        private readonly JsonElement element;
        private readonly bool isMissing;

        private JSONNode(JsonElement element, bool isMissing)
        {
            this.element = element;
            this.isMissing = isMissing;
        }

        // Empty text gives null; malformed text throws.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
                return null;
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return new JSONNode(doc.RootElement.Clone(), false);
        }

        private JsonValueKind Kind
        {
            get { return isMissing ? JsonValueKind.Undefined : element.ValueKind; }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (Kind == JsonValueKind.Object && element.TryGetProperty(aKey, out child))
                    return new JSONNode(child, false);
                return missing;
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= Count)
                    return missing;
                if (Kind == JsonValueKind.Array)
                    return new JSONNode(element[aIndex], false);
                int i = 0;
                foreach (JsonProperty p in element.EnumerateObject())
                    if (i++ == aIndex)
                        return new JSONNode(p.Value, false);
                return missing;
            }
        }

        public int Count
        {
            get
            {
                if (Kind == JsonValueKind.Array)
                    return element.GetArrayLength();
                if (Kind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in element.EnumerateObject())
                        n++;
                    return n;
                }
                return 0;
            }
        }

        public string Value
        {
            get
            {
                switch (Kind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: return element.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    case JsonValueKind.Null: return "null";
                    default: return "";
                }
            }
        }

        public double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public int AsInt
        {
            get
            {
                int v;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    return v;
                return (int)AsDouble;
            }
        }

        public bool AsBool
        {
            get
            {
                if (Kind == JsonValueKind.Number)
                    return AsDouble != 0.0;
                bool v;
                if (bool.TryParse(Value, out v))
                    return v;
                return Kind == JsonValueKind.String && Value.Length > 0;
            }
        }

        public override string ToString()
        {
            switch (Kind)
            {
                case JsonValueKind.Object:
                case JsonValueKind.Array:
                    // An object or array gives its source text as written, spacing and unquoted
                    // numbers included; the library rebuilds such a node with its own spacing and
                    // every leaf in quotes.
                    return element.GetRawText();
                case JsonValueKind.Undefined:
                    return "";
                default:
                    return "\"" + Escape(Value) + "\"";
            }
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        public static implicit operator string(JSONNode d)
        {
            // The null test here is by reference, so a missing node converts to an empty string;
            // the library tests with its own ==, which counts a missing node as null, so there it
            // converts to null.
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(b, null) && !ReferenceEquals(a, null) && a.isMissing)
                return true;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
