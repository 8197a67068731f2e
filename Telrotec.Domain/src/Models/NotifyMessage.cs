/*
 * Holds one notification: its text, a time kept as a string, and three alternative target fields
 * chosen by a type value that this class does not carry.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class NotifyMessage
    {
        //如果全局类型是2(就是页面跳转)
        [JsonProperty("goto")]
        public string Goto { get; set; }
        //如果全局类型是3(对应原生的类型)
        [JsonProperty("direct")]
        public string Direct { get; set; }
        //如果全局类型是1(web页面中)
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("addtime")]
        public string Addtime { get; set; }
    }
}
