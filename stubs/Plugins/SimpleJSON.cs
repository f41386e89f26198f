// Stand-in for the SimpleJSON library, written for this project; not the library's code.
// A real JSON parser into nodes with the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public abstract class JSONNode : IEnumerable
    {
        // Node for a missing key or index: implicit string null, AsInt 0, Count 0, safe to chain.
        internal static readonly JSONNode Missing = new JSONData(null);

        public virtual JSONNode this[string key] { get { return Missing; } }
        public virtual JSONNode this[int index] { get { return Missing; } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return ""; } }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public virtual int AsInt { get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; } }
        public virtual float AsFloat { get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; } }

        public IEnumerator GetEnumerator() { foreach (JSONNode n in Childs) yield return n; }

        public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

        // Like the library: a missing node (or JSON null) compares equal to null.
        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNullNode;
            if (b == null) return aNull;
            JSONNode bn = b as JSONNode;
            if (!ReferenceEquals(bn, null) && bn.IsNullNode) return aNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal virtual bool IsNullNode { get { return false; } }

        internal static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        public static JSONNode Parse(string text)
        {
            // Null, empty or all-whitespace text gives the shared Missing node here, where
            // SimpleJSON returns null for empty text. Both compare equal to null through the ==
            // operator below.
            if (text == null) return Missing;
            Parser p = new Parser(text);
            p.SkipWs();
            if (p.pos >= text.Length) return Missing;
            JSONNode n = p.ParseValue();
            return n;
        }

        private class Parser
        {
            private readonly string s;
            public int pos;
            public Parser(string s) { this.s = s; }

            public void SkipWs() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

            private Exception Error(string what) { return new FormatException("JSON parse error at " + pos + ": " + what); }

            private void Expect(char c)
            {
                SkipWs();
                if (pos >= s.Length || s[pos] != c) throw Error("expected '" + c + "'");
                pos++;
            }

            public JSONNode ParseValue()
            {
                SkipWs();
                if (pos >= s.Length) throw Error("unexpected end");
                char c = s[pos];
                if (c == '{') return ParseObject();
                if (c == '[') return ParseArray();
                if (c == '"') return new JSONData(ParseString());
                int start = pos;
                while (pos < s.Length && ",:]}".IndexOf(s[pos]) < 0 && !char.IsWhiteSpace(s[pos])) pos++;
                string tok = s.Substring(start, pos - start);
                if (tok.Length == 0) throw Error("unexpected '" + c + "'");
                if (tok == "null") return new JSONData(null);
                return new JSONData(tok) { raw = true };
            }

            private JSONClass ParseObject()
            {
                JSONClass o = new JSONClass();
                pos++;
                SkipWs();
                if (pos < s.Length && s[pos] == '}') { pos++; return o; }
                while (true)
                {
                    SkipWs();
                    if (pos >= s.Length || s[pos] != '"') throw Error("expected key");
                    string key = ParseString();
                    Expect(':');
                    o.Add(key, ParseValue());
                    SkipWs();
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect('}');
                    return o;
                }
            }

            private JSONArray ParseArray()
            {
                JSONArray a = new JSONArray();
                pos++;
                SkipWs();
                if (pos < s.Length && s[pos] == ']') { pos++; return a; }
                while (true)
                {
                    a.Add(ParseValue());
                    SkipWs();
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect(']');
                    return a;
                }
            }

            private string ParseString()
            {
                pos++; // opening quote
                StringBuilder sb = new StringBuilder();
                while (true)
                {
                    if (pos >= s.Length) throw Error("unterminated string");
                    char c = s[pos++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (pos >= s.Length) throw Error("bad escape");
                    char e = s[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (pos + 4 > s.Length) throw Error("bad \\u escape");
                            sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                            pos += 4;
                            break;
                        default: sb.Append(e); break; // \" \\ \/ and anything else
                    }
                }
            }
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();
        public void Add(JSONNode n) { list.Add(n); }
        public override JSONNode this[int index] { get { return index >= 0 && index < list.Count ? list[index] : Missing; } }
        public override int Count { get { return list.Count; } }
        public override IEnumerable<JSONNode> Childs { get { return list; } }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); sb.Append(list[i].ToString()); }
            return sb.Append(']').ToString();
        }
    }

    public class JSONClass : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
        public void Add(string key, JSONNode n)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i].Key == key) { items[i] = new KeyValuePair<string, JSONNode>(key, n); return; }
            items.Add(new KeyValuePair<string, JSONNode>(key, n));
        }
        public override JSONNode this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> kv in items) if (kv.Key == key) return kv.Value;
                return Missing;
            }
        }
        public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index].Value : Missing; } }
        public override int Count { get { return items.Count; } }
        public override IEnumerable<JSONNode> Childs { get { foreach (KeyValuePair<string, JSONNode> kv in items) yield return kv.Value; } }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append('"').Append(Escape(items[i].Key)).Append("\":").Append(items[i].Value.ToString());
            }
            return sb.Append('}').ToString();
        }
    }

    // A string, number, boolean or null value, kept as its text (numbers as written: "1.0".AsInt is 0).
    public class JSONData : JSONNode
    {
        private readonly string data;
        internal bool raw; // number/true/false token, written without quotes
        public JSONData(string value) { data = value; }
        public override string Value { get { return data; } }
        internal override bool IsNullNode { get { return data == null; } }
        public override string ToString()
        {
            if (data == null) return "null";
            return raw ? data : "\"" + Escape(data) + "\"";
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
    }
}
