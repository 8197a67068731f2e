/*
 * Two variants of one record built on TingInfoBase that differ only in how addtime_f is typed: an
 * Addtime object in TingInfo1, a plain string in TingInfo2.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// 原创/精选 请求接口后获取数据的类型
    /// </summary>
    [DataContract]
    public class TingInfo1 : TingInfoBase
    {
        [DataMember]
        [JsonProperty("addtime_f")]
        public Addtime AddTime { get; set; }
    }

    /// <summary>
    /// 电台请求接口后的数据类型
    /// </summary>
    public class TingInfo2 : TingInfoBase
    {
        [JsonProperty("addtime_f")]
        [DataMember]
        public string AddTime { get; set; }
    }
}
