/*
 * Parses an article's HTML with HtmlAgilityPack and walks the children of body, or of the document
 * root when there is no body. The walk is depth-first. img, a and pre nodes each become their own
 * item. script, style and comments are dropped. Any other node is descended into when it holds an
 * img, a or pre somewhere inside, and otherwise becomes one trimmed text item, or nothing if it is
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Telrotec.Models;

namespace Telrotec.Helpers
{
    /// <summary>
    /// Cuts an article's HTML into the blocks the reading pages list. ArticleItem.Type: 0 text,
    /// 1 image (Content is its address), 2 link (Link is its address), 3 preformatted text.
    /// </summary>
    public static class ArticleHelper
    {
        private const int Text = 0;
        private const int Image = 1;
        private const int Link = 2;
        private const int Pre = 3;

        public static IEnumerable<ArticleItem> LoadHtml(string html)
        {
            var document = new HtmlDocument();
            // Null html is treated as empty, which gives an empty list.
            document.LoadHtml(html ?? string.Empty);
            var body = document.DocumentNode.SelectSingleNode("//body") ?? document.DocumentNode;
            // ToList runs the lazy walk once, so repeated enumeration does not walk the tree
            // again.
            return Blocks(body).ToList();
        }

        /// <summary>
        /// A topic's body is cut the same way.
        /// </summary>
        public static IEnumerable<ArticleItem> LoadTopicHtml(string html)
        {
            return LoadHtml(html);
        }

        private static IEnumerable<ArticleItem> Blocks(HtmlNode node)
        {
            foreach (var child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "img":
                        // A missing src gives an empty Content.
                        yield return new ArticleItem { Type = Image, Content = child.GetAttributeValue("src", string.Empty) };
                        break;
                    case "a":
                        // The anchor is not descended into, so an image inside a link gives no
                        // image item of its own.
                        yield return new ArticleItem { Type = Link, Content = TextOf(child), Link = child.GetAttributeValue("href", string.Empty) };
                        break;
                    case "pre":
                        // Unlike TextOf, this keeps the block's whitespace untrimmed.
                        yield return new ArticleItem { Type = Pre, Content = HtmlEntity.DeEntitize(child.InnerText) };
                        break;
                    case "script":
                    case "style":
                    case "#comment":
                        // These nodes are dropped together with everything inside them.
                        break;
                    default:
                        // A block holding only text is one paragraph; one holding images or links is
                        // cut further.
                        if (child.Descendants().Any(d => d.Name == "img" || d.Name == "a" || d.Name == "pre"))
                        {
                            // Example: <p>Hi <img src="x"> there</p> recurses into p and yields
                            // text "Hi", image "x", then text "there".
                            foreach (var item in Blocks(child))
                            {
                                yield return item;
                            }
                        }
                        else if (TextOf(child).Length > 0)
                        {
                            yield return new ArticleItem { Type = Text, Content = TextOf(child) };
                        }
                        break;
                }
            }
        }

        private static string TextOf(HtmlNode node)
        {
            // Entities are decoded before trimming, so "&amp; x " becomes "& x".
            return HtmlEntity.DeEntitize(node.InnerText).Trim();
        }
    }
}
