using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    /// <summary>
    /// One page of a list, with the totals and the owners the list call sends beside it.
    /// </summary>
    public class ListResult<T>
    {
        [JsonProperty("list")]
        public List<T> List { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("is_myself")]
        public int IsMyself { get; set; }

        [JsonProperty("tingTotal")]
        public int TingTotal { get; set; }

        [JsonProperty("postsTotal")]
        public int PostsTotal { get; set; }

        [JsonProperty("radioInfo")]
        public RadioInfo RadioInfo { get; set; }

        [JsonProperty("sendUserInfo")]
        public UserInfo SendUserInfo { get; set; }
    }
}
