using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class UserInfo
    {
        [JsonProperty("uid")]
        public int Uid { get; set; }

        [JsonProperty("uname")]
        public string Uname { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        [JsonProperty("desc")]
        public string Desc { get; set; }

        /// <summary>
        /// 1 man, 2 woman.
        /// </summary>
        [JsonProperty("gender")]
        public int Gender { get; set; }

        /// <summary>
        /// The session token of the signed-in user, sent as the auth field of later calls.
        /// </summary>
        [JsonProperty("auth")]
        public string Auth { get; set; }

        [JsonProperty("msg")]
        public string Msg { get; set; }

        [JsonProperty("ifStar")]
        public bool IfStar { get; set; }

        [JsonProperty("about_url")]
        public string AboutUrl { get; set; }
    }
}
