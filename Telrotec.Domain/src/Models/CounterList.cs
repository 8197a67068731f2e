/*
 * Holds an item's like count, read from the JSON key like.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class CounterList
    {
        [JsonProperty("like")]
        public int Like { get; set; }
    }
}
