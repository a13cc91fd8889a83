// Stand-ins for MiniJSON and its modified copy, handing on to System.Text.Json: objects decode as
// Hashtable, arrays as ArrayList, numbers as double; text that is not JSON decodes as null.
using System.Collections;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) => JsonSerializer.Serialize(obj);
    }
}

public static class MiniJSONModified
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json)) return Decode(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Decode(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (var p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
                return table;
            case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Decode).ToList());
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
