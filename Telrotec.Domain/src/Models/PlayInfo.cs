/*
 * Describes one playable item as returned by the service: title, cover image and audio URLs,
 * identifiers, two user records and sharing data. Sharing data comes in two forms, as flat
 * sharepic, sharetext and shareurl fields and as a nested ShareInfo object. Newtonsoft.Json fills
 * whichever keys the reply contains and leaves the rest null.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class PlayInfo
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("imgUrl")]
        public string ImgUrl { get; set; }

        [JsonProperty("musicUrl")]
        public string MusicUrl { get; set; }

        [JsonProperty("tingid")]
        public string TingId { get; set; }

        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// Uses the same UserInfo type as UserInfo but binds to the separate authorinfo key, so the
        /// two records can differ.
        /// </summary>
        [JsonProperty("authorinfo")]
        public UserInfo AuthorInfo { get; set; }

        /// <summary>
        /// 原创/精选分享地址
        /// </summary>
        [JsonProperty("webview_url")]
        public string WebviewUrl { get; set; }

        /// <summary>
        /// 这个东西非常不确定
        /// </summary>
        [JsonProperty("ting_contentid")]
        public string TingContentId { get; set; }

        /// <summary>
        /// 分享图片
        /// </summary>
        [JsonProperty("sharepic")]
        public string SharePic { get; set; }

        /// <summary>
        /// 分享微博需要的文本
        /// </summary>
        [JsonProperty("sharetext")]
        public string ShareText { get; set; }

        /// <summary>
        /// 分享连接，微信分享使用
        /// </summary>
        [JsonProperty("shareurl")]
        public string ShareUrl { get; set; }

        /// <summary>
        /// 分享信息
        /// </summary>
        [JsonProperty("shareinfo")]
        public ShareInfo ShareInfo { get; set; }
    }
}
