/*
 * Maps a profile reply: the user, an is_myself number and ifStar, read as int here rather than
 * bool.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class UserProfileResult
    {
        [JsonProperty("userinfo")]
        public UserInfo UserInfo { get; set; }

        [JsonProperty("is_myself")]
        public int IsMyself { get; set; }

        [JsonProperty("ifStar")]
        public int IfStar { get; set; }
    }
}
