/*
 * Plain data holder pairing an integer Type with Content text and a Link.
 */
using System;
using Windows.UI.Xaml.Documents;

namespace Telrotec.Models
{
    public class ArticleItem
    {
        public int Type { get; set; }
        public string Content { get; set; }
        public string Link { get; set; }
    }
}
