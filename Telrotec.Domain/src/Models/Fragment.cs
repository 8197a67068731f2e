/*
 * Maps a timeline item from JSON with Json.NET, its kind held as a number in Type beside a second
 * number in CType. It carries text in plain, HTML and share forms, one author plus a list of
 * users, a like counter, source details and play details.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// One item of a timeline: a note, a ting, an article or a topic, told apart by Type.
    /// </summary>
    public class Fragment
    {
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        [JsonProperty("ting_contentid")]
        public string TingContentId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("html")]
        public string Html { get; set; }

        [JsonProperty("sharetext")]
        public string ShareText { get; set; }

        [JsonProperty("shareurl")]
        public string ShareUrl { get; set; }

        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        [JsonProperty("userinfos")]
        public List<UserInfo> UserInfos { get; set; }

        [JsonProperty("counterList")]
        public CounterList CounterList { get; set; }

        /// <summary>
        /// Kept as the raw long read from addtime; no date conversion happens here.
        /// </summary>
        [JsonProperty("addtime")]
        public long AddTime { get; set; }

        [JsonProperty("fromInfo")]
        public FromInfo FromInfo { get; set; }

        /// <summary>
        /// UserFavTingViewModel builds the player queue from this value on each loaded fragment.
        /// </summary>
        [JsonProperty("playInfo")]
        public PlayInfo PlayInfo { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("ctype")]
        public int CType { get; set; }
    }
}
