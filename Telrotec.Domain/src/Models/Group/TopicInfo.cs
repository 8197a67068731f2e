/*
 * Holds one topic deserialized by Newtonsoft.Json, with each property bound to its JSON key by
 * JsonProperty. Keys absent from the reply leave the defaults: null, 0 or false.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Group
{
    /// <summary>
    /// Topic record as sent by the service.
    /// </summary>
    public class TopicInfo
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// Numeric time value. A separate string form arrives under addtime_f and fills AddtimeF.
        /// </summary>
        [JsonProperty("addtime")]
        public int Addtime { get; set; }

        [JsonProperty("addtime_f")]
        public string AddtimeF { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("counterList")]
        public CounterList CounterList { get; set; }

        [JsonProperty("ispic")]
        public bool Ispic { get; set; }

        [JsonProperty("isrecommend")]
        public bool IsRecommend { get; set; }

        [JsonProperty("ishot")]
        public bool IsHot { get; set; }

        [JsonProperty("issong")]
        public bool IsSong { get; set; }
    }
}
