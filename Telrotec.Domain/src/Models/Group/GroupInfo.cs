/*
 * Maps group data from JSON in three shapes. The first is a group's id, post count, title and
 * description. The second is a group page's result: the group, whether the caller is a member, and
 * its topics. The third is the group home's hot groups and hot topics.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Group
{
    public class GroupInfo
    {
        [JsonProperty("groupid")]
        public string GroupId { get; set; }

        [JsonProperty("postsNum")]
        public int PostsNum { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("desc")]
        public string Desc { get; set; }
    }

    public class GroupInfoResult
    {
        [JsonProperty("groupInfo")]
        public GroupInfo GroupInfo { get; set; }

        [JsonProperty("isMember")]
        public bool IsMember { get; set; }

        [JsonProperty("topics")]
        public List<TopicInfo> Topics { get; set; }
    }

    public class GroupHomeResult
    {
        [JsonProperty("hotGroup")]
        public List<GroupInfo> HotGroup { get; set; }

        [JsonProperty("hotTopic")]
        public List<TopicInfo> HotTopic { get; set; }
    }
}
