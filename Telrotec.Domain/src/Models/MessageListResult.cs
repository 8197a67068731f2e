/*
 * Groups per-category counters from one JSON reply; all five keys map to the same MessageListItem
 * shape of new and total counts.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class MessageListResult
    {
        /// <summary>
        /// A key absent from the reply leaves its property null, so check for null before reading
        /// New or Total.
        /// </summary>
        [JsonProperty("comment")]
        public MessageListItem Comment { get; set; }

        [JsonProperty("attitude")]
        public MessageListItem Attitude { get; set; }

        [JsonProperty("friend")]
        public MessageListItem Friend { get; set; }

        [JsonProperty("message")]
        public MessageListItem Message { get; set; }

        [JsonProperty("notice")]
        public MessageListItem Notice { get; set; }
    }

    public class MessageListItem
    {
        /// <summary>
        /// 暂时是通知的未读数
        /// </summary>
        [JsonProperty("new")]
        public int New { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
