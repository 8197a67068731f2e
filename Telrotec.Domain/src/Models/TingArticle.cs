/*
 * A SQLite row that pairs an indexed URL with its HTML; insertion assigns Id.
 */
using SQLite.Net.Attributes;

namespace Telrotec.Domain.Models
{
    public class TingArticle
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Indexed]
        public string Url { get; set; }

        public string Html { get; set; }
    }
}
