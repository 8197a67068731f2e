/*
 * Both values stay ints as sent; when a key is absent from the JSON, Newtonsoft.Json leaves it at
 * 0.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class LikeFavInfo
    {
        /// <summary>
        /// 是否收藏根据当前用户
        /// </summary>
        [JsonProperty("fav")]
        public int Fav { get; set; }

        /// <summary>
        /// 是否赞根据当前用户
        /// </summary>
        [JsonProperty("like")]
        public int Like { get; set; }
    }
}
