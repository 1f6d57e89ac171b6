using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Gravity
{
    /// <summary>
    /// Compact JSON of any object, with members in name order, so equal objects always give equal
    /// text and two texts can be compared to detect a change.
    /// </summary>
    public static class JsonExtension
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new OrderedContractResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }

        private class OrderedContractResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization).OrderBy(p => p.PropertyName, System.StringComparer.Ordinal).ToList();
            }
        }
    }
}
