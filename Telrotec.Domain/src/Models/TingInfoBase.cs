/*
 * Base type for ting data, carrying play details read from playInfo.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class TingInfoBase
    {
        [JsonProperty("playInfo")]
        public PlayInfo PlayInfo { get; set; }
    }
}
