using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Comment
{
    /// <summary>
    /// Holds one comment with its author and the content it refers to. ContentUrl is the original
    /// source and WebviewUrl is for in-app display. Uid is an int here, unlike the string ids in
    /// other models.
    /// </summary>
    public class CommentSummary
    {
        /// <summary>
        /// 类型
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// 用户id
        /// </summary>
        [JsonProperty("uid")]
        public int Uid { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [JsonProperty("uname")]
        public string Uname { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// 内容原链接
        /// </summary>
        [JsonProperty("content_url")]
        public string ContentUrl { get; set; }

        /// <summary>
        /// 判断评论是否有效
        /// </summary>
        [JsonProperty("isDel")]
        public bool IsDel { get; set; }

        /// <summary>
        /// WebView链接
        /// </summary>
        [JsonProperty("webview_url")]
        public string WebviewUrl { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        [JsonProperty("typename")]
        public string Typename { get; set; }
    }
}
