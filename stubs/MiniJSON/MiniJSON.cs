// Stand-in for MiniJSON, the JSON reader the SDKs ship with; it hands the parsing on to LitJson.
// An object becomes a Hashtable, an array an ArrayList, and text that is not JSON gives null.
using System.Collections;
using LitJson;

public class MiniJSON
{
    public static object jsonDecode(string json)
    {
        try
        {
            return ToPlain(JsonMapper.ToObject(json));
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object ToPlain(JsonData data)
    {
        if (data == null)
        {
            return null;
        }
        IJsonWrapper value = data;
        switch (value.GetJsonType())
        {
            case JsonType.Object:
                Hashtable table = new Hashtable();
                foreach (string key in data.Keys)
                {
                    table[key] = ToPlain(data[key]);
                }
                return table;
            case JsonType.Array:
                ArrayList list = new ArrayList();
                foreach (JsonData item in data)
                {
                    list.Add(ToPlain(item));
                }
                return list;
            case JsonType.String:
                return value.GetString();
            case JsonType.Int:
                return value.GetInt();
            case JsonType.Long:
                return value.GetLong();
            case JsonType.Double:
                return value.GetDouble();
            case JsonType.Boolean:
                return value.GetBoolean();
            default:
                return null;
        }
    }
}
