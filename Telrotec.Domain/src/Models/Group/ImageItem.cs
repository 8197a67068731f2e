/*
 * Wraps one topic image address, read from the imgurl JSON field.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Group
{
    public class ImageItem
    {
        /// <summary>
        /// 话题图片链接
        /// </summary>
        [JsonProperty("imgurl")]
        public string Imgurl { get; set; }
    }
}
