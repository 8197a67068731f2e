/*
 * Deserializes the service's reply to an icon upload; a key missing from the reply leaves its
 * property null.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class UploadIconResult
    {
        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty("msg")]
        public string Msg { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        [JsonProperty("picurl")]
        public string PicUrl { get; set; }
    }
}
