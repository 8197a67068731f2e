/*
 * Holds a radio's id as a string, read from JSON key radioid.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class RadioInfo
    {
        [JsonProperty("radioid")]
        public string RadioId { get; set; }
    }
}
