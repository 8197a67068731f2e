/*
 * Holds a channel's numeric type and its name, read from JSON.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class ChannelInfo
    {
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
