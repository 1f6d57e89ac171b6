using Newtonsoft.Json;

namespace Gravity
{
    /// <summary>
    /// Compact JSON of any object. Newtonsoft writes a type's members in the same order every
    /// time, so equal objects give equal text and two texts can be compared to detect a change.
    /// </summary>
    public static class JsonExtension
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
