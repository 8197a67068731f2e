using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// 通用JSON返回 原创-精选-电台返回都一样么？
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TingResult<T>
    {
        /// <summary>
        /// 返回类型列表
        /// </summary>
        [JsonProperty("list")]
        public T[] List { get; set; }

        /// <summary>
        /// 总数
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }

        /// <summary>
        /// 电台信息
        /// </summary>
        [JsonProperty("radioInfo")]
        public RadioInfo RadioInfo { get; set; }
    }
}
