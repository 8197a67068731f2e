/*
 * Receives the service's reply to an action as a msg text and a total count.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// 处理结果 看上去像是收藏
    /// </summary>
    public class LikeResult
    {
        [JsonProperty("msg")]
        public string Message { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
