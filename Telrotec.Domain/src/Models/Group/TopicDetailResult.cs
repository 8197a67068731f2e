/*
 * Wraps a topic's details: every TopicInfo field plus the HTML body and the group holding it.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Group
{
    public class TopicDetailResult
    {
        [JsonProperty("topicInfo")]
        public TopicDetailInfo TopicInfo { get; set; }
    }

    public class TopicDetailInfo : TopicInfo
    {
        [JsonProperty("contentHtml")]
        public string ContentHtml { get; set; }

        [JsonProperty("groupInfo")]
        public GroupInfo GroupInfo { get; set; }
    }
}
