using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Read
{
    /// <summary>
    /// 阅读专辑 获取json对象传递
    /// </summary>
    public class ReadAlbum
    {
        /// <summary>
        /// 阅读专辑id
        /// </summary>
        [JsonProperty("albumid")]
        public string AlbumId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        [JsonProperty("coverimg")]
        public string Coverimg { get; set; }

        /// <summary>
        /// 用户信息
        /// </summary>
        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// 集数
        /// </summary>
        [JsonProperty("finish")]
        public int Finish { get; set; }

        /// <summary>
        /// 是否新内容
        /// </summary>
        [JsonProperty("isnew")]
        public bool Isnew { get; set; }
    }
}
