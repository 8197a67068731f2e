/*
 * Maps the four writing categories. Each one is a WriteCategoryInfo with a title, origin, source
 * id, content and a sub item of the same shape.
 */
using Newtonsoft.Json;

namespace Telrotec.Domain.Models
{
    public class WriteCategory
    {
        [JsonProperty("wordcard")]
        public WriteCategoryInfo Wordcard { get; set; }

        [JsonProperty("feeling")]
        public WriteCategoryInfo Feeling { get; set; }

        [JsonProperty("create")]
        public WriteCategoryInfo Create { get; set; }

        [JsonProperty("notebook")]
        public WriteCategoryInfo Notebook { get; set; }
    }

    public class WriteCategoryInfo
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("postsfrom")]
        public string Postsfrom { get; set; }

        [JsonProperty("fromid")]
        public string FromId { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// Nesting is recursive: a sub item may hold its own sub item. The chain ends where subItem
        /// is absent or null in the JSON.
        /// </summary>
        [JsonProperty("subItem")]
        public WriteCategoryInfo SubItem { get; set; }
    }
}
