/*
 * Minimal reference to a group topic: its id and title, both strings mapped from the contentid and
 * title JSON fields.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Group
{
    public class PostsInfo
    {
        /// <summary>
        /// 话题ID
        /// </summary>
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        /// <summary>
        /// 讨论标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
