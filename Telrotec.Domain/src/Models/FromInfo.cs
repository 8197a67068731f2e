/*
 * Maps the name of an album or channel source from the JSON name field.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class FromInfo
    {
        /// <summary>
        /// 专辑 频道来源名称
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
