// Stand-in for the JsonFx JSON writer, written for this project; not the library's code.
// A real writer: public properties and public fields under their C# names, strings, numbers,
// booleans, null, enums (by name), lists/arrays, dictionaries and nested objects.
//
// The game names the writer as JsonFx.*, under `using JsonFx;`, under `using JsonFx.Json;` alone and under both,
// so no single namespace compiles:
// the types live in namespace JsonFx, the namespaces JsonFx.Json and Reader are declared empty, and the
// global aliases below make the bare names resolve the same way under every import.
global using JsonWriter = JsonFx.JsonWriter;
global using JsonWriterSettings = JsonFx.JsonWriterSettings;

using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace JsonFx.Json { }

namespace Reader { }

namespace JsonFx
{
    public class JsonWriterSettings
    {
        public bool PrettyPrint { get; set; }
        public string Tab { get; set; } = "\t";
        public string NewLine { get; set; } = "\n";
    }

    public class JsonWriter
    {
        private readonly TextWriter writer;
        private readonly JsonWriterSettings settings;
        private int depth;

        public JsonWriter(StringBuilder output, JsonWriterSettings settings)
            : this(new StringWriter(output, CultureInfo.InvariantCulture), settings) { }

        public JsonWriter(TextWriter output, JsonWriterSettings settings)
        {
            writer = output;
            this.settings = settings ?? new JsonWriterSettings();
        }

        public TextWriter TextWriter { get { return writer; } }


        public void Write(object value)
        {
            if (value == null) { writer.Write("null"); return; }
            if (value is string) { WriteString((string)value); return; }
            if (value is char) { WriteString(value.ToString()); return; }
            if (value is bool) { writer.Write((bool)value ? "true" : "false"); return; }
            if (value is Enum) { WriteString(value.ToString()); return; }
            if (value is float) { writer.Write(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is double) { writer.Write(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is decimal || value is sbyte || value is byte || value is short || value is ushort
                || value is int || value is uint || value is long || value is ulong)
            {
                writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            if (value is DateTime) { WriteString(((DateTime)value).ToString("o", CultureInfo.InvariantCulture)); return; }
            if (value is Guid || value is Uri || value is TimeSpan) { WriteString(value.ToString()); return; }
            if (value is IDictionary) { WriteDictionary((IDictionary)value); return; }
            if (value is IEnumerable) { WriteArray((IEnumerable)value); return; }
            WriteObject(value);
        }

        private void WriteString(string s)
        {
            StringBuilder sb = new StringBuilder("\"");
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
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
            writer.Write(sb.ToString());
        }

        private void NewLine()
        {
            if (!settings.PrettyPrint) return;
            writer.Write(settings.NewLine);
            for (int i = 0; i < depth; i++) writer.Write(settings.Tab);
        }

        private void WriteArray(IEnumerable items)
        {
            writer.Write('[');
            depth++;
            bool first = true;
            foreach (object item in items)
            {
                if (!first) writer.Write(',');
                first = false;
                NewLine();
                Write(item);
            }
            depth--;
            if (!first) NewLine();
            writer.Write(']');
        }

        private void BeginMember(ref bool first, string name)
        {
            if (!first) writer.Write(',');
            first = false;
            NewLine();
            WriteString(name);
            writer.Write(settings.PrettyPrint ? " : " : ":");
        }

        private void WriteDictionary(IDictionary dict)
        {
            writer.Write('{');
            depth++;
            bool first = true;
            foreach (DictionaryEntry e in dict)
            {
                BeginMember(ref first, Convert.ToString(e.Key, CultureInfo.InvariantCulture));
                Write(e.Value);
            }
            depth--;
            if (!first) NewLine();
            writer.Write('}');
        }

        private void WriteObject(object value)
        {
            Type type = value.GetType();
            writer.Write('{');
            depth++;
            bool first = true;
            // Every public readable property and public field is written under its C# name.
            // JsonFx's ignore and naming attributes are not consulted here, though the library
            // honours them.
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0 || p.GetGetMethod() == null) continue;
                BeginMember(ref first, p.Name);
                Write(p.GetValue(value, null));
            }
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                BeginMember(ref first, f.Name);
                Write(f.GetValue(value));
            }
            depth--;
            if (!first) NewLine();
            writer.Write('}');
        }
    }
}
