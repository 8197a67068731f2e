/*
 * Holds one reading item's content id and title, mapped from JSON.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Read
{
    public class ReadItem
    {
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
