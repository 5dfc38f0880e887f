using Newtonsoft.Json.Linq;

namespace CrmWebApi.Application.Common.Extensions;
public static class JsonExtensions
{
    // Capitalize all JTokens
    public static void Capitalize(this JArray jArr)
    {
        // Nested arrays recurse. Scalar items are left unchanged, since array elements have no
        // keys.
        foreach (var item in jArr.ToList())
        {
            if (item is JObject)
            {
                Capitalize((JObject)item);
            }
            else
            if (item is JArray)
            {
                Capitalize((JArray)item);
            }
            else
            {
                // do nothing for normal json values!
            }
        }
    }

    // Recursively go through JObject properties
    public static void Capitalize(this JObject jObj)
    {
        // ToList snapshots the properties because the loop removes and re-adds them. Each is
        // appended at the end in the original order, so key order is kept: {"a":1,"b":2} becomes
        // {"A":1,"B":2}.
        foreach (var prop in jObj.Cast<KeyValuePair<string, JToken>>().ToList())
        {
            // Remove the old un-capitalized property, get the new capitalized property name then check value type
            jObj.Remove(prop.Key);
            // If "name" and "Name" both exist, Add throws on the duplicate key.
            var newname = Capitalize(prop.Key);

            if (prop.Value is JObject)
            {
                Capitalize((JObject)prop.Value);

                jObj.Add(newname, prop.Value);
            }
            else if (prop.Value is JArray)
            {
                Capitalize((JArray)prop.Value);

                jObj.Add(newname, prop.Value);
            }
            else
            {
                // If json value add it
                jObj.Add(newname, prop.Value);
            }
        }
    }

    /// <summary>
    /// Capitalizes the first character of the specified string.
    /// </summary>
    public static string Capitalize(this string str)
    {
        // Only the first character changes, using the current culture, so "userName" becomes
        // "UserName". Null or empty keys throw.
        if (string.IsNullOrEmpty(str))
        {
            throw new ArgumentException("empty string");
        }

        var arr = str.ToCharArray();
        arr[0] = char.ToUpper(arr[0]);
        return new string(arr);
    }
}
