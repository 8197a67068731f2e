/*
 * Deserialized date pieces: the month and the day arrive as separate strings, not as a parsed
 * date.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class Addtime
    {
        [JsonProperty("month")]
        public string Month { get; set; }

        [JsonProperty("day")]
        public string Day { get; set; }
    }
}
