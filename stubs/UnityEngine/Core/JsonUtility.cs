// Stand-in for Unity's JsonUtility (UnityEngine): hands on to System.Text.Json over public fields.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // Public properties are written too here, unlike Unity, which writes only serializable
            // fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        // Text that is no JSON of T throws ArgumentException, as in Unity.
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }
    }
}
