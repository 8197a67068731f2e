/*
 * Maps one comment from JSON: its content id, its author and text, the post it sits under and a
 * summary. It also carries an extension object with the comment's own id and, in Recid, the
 * comment it replies to.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models.Group;

namespace Telrotec.Domain.Models.Comment
{
    public class Comment
    {
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("postsInfo")]
        public PostsInfo PostsInfo { get; set; }

        [JsonProperty("summary")]
        public CommentSummary Summary { get; set; }

        [JsonProperty("commentExt")]
        public CommentExt CommentExt { get; set; }
    }

    public class CommentExt
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The comment this one replies to; "0" when it replies to none.
        /// </summary>
        [JsonProperty("recid")]
        public string Recid { get; set; }
    }
}
