using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// ReUserInfo holds the user being replied to. Ifdel is an int flag, while CommentSummary.IsDel
    /// is a bool, so the two are read differently.
    /// </summary>
    public class FragmentComment
    {
        /// <summary>
        /// 评论id
        /// </summary>
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        /// <summary>
        /// 评论者
        /// </summary>
        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// 被评论者信息
        /// </summary>
        [JsonProperty("reuserinfo")]
        public UserInfo ReUserInfo { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        [JsonProperty("addtime_f")]
        public string AddtimeF { get; set; }

        /// <summary>
        /// 评论内容
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// 是否删除见
        /// </summary>
        [JsonProperty("ifdel")]
        public int Ifdel { get; set; }
    }
}
