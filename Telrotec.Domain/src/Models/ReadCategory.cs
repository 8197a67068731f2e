/*
 * Describes one reading category as sent by the service, bound key by key. An absent type
 * deserializes to 0 and an absent isnew to false.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class ReadCategory
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("desc")]
        public string Desc { get; set; }

        [JsonProperty("coverimg")]
        public string Coverimg { get; set; }

        [JsonProperty("isnew")]
        public bool Isnew { get; set; }

        [JsonProperty("picurl")]
        public string Picurl { get; set; }
    }
}
