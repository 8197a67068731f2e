using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// Share picture and description for a screen.
    /// </summary>
    public class ScreenInfo
    {
        /// <summary>
        /// 别人分享的时候使用   当前来说是阅读
        /// </summary>
        [JsonProperty("picurl")]
        public string Picurl { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        [JsonProperty("desc")]
        public string Desc { get; set; }
    }
}
