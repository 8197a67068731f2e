/*
 * Maps a reading album's title and the text and address used when it is shared.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models.Read
{
    public class ReadAlbumInfo
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("sharetext")]
        public string ShareText { get; set; }

        [JsonProperty("shareurl")]
        public string ShareUrl { get; set; }
    }
}
