/*
 * Draft holds one draft as returned by the API, with each JSON name mapped to a property.
 * DraftResult carries just a message and a draft id.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class Draft
    {
        [JsonProperty("draftid")]
        public string DraftId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("copyright")]
        public int Copyright { get; set; }

        [JsonProperty("addtime_f")]
        public string AddtimeF { get; set; }

        [JsonProperty("postsfrom")]
        public string PostFrom { get; set; }

        [JsonProperty("fromid")]
        public string FromId { get; set; }
    }


    public class DraftResult
    {
        [JsonProperty("msg")]
        public string Message { get; set; }

        [JsonProperty("draftid")]
        public string DraftId { get; set; }
    }
}
