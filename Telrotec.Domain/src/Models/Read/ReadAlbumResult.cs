using Newtonsoft.Json;
using System.Collections.Generic;

namespace Telrotec.Domain.Models.Read
{
    /// <summary>
    /// 阅读专辑接口请求结果
    /// </summary>
    public class ReadAlbumResult
    {
        /// <summary>
        /// 专辑信息
        /// </summary>
        [JsonProperty("albumInfo")]
        public ReadAlbumInfo AlbumInfo { get; set; }

        [JsonProperty("article_list")]
        public List<ReadArtileList> ArticleList { get; set; }
    }

    /// <summary>
    /// One article entry within an album listing.
    /// </summary>
    public class ReadArtileList
    {
        /// <summary>
        /// 期数 需要自己算
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 阅读id
        /// </summary>
        [JsonProperty("contentid")]
        public string ContentId { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        [JsonProperty("addtime_f")]
        public string AddtimeF { get; set; }

        /// <summary>
        /// 是否是新内容
        /// </summary>
        [JsonProperty("isnew")]
        public bool Isnew { get; set; }
    }
}
