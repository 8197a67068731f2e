/*
 * Picks the XAML data template for each feed item. Any item that is not a Fragment gets no
 * template. Fragment items are routed by their numeric Type, and Type 5 is split further by
 * TingContentId and CType. The six template properties have public setters and must be assigned
 * before the selector runs. Otherwise the cases that use an unset template return null.
 */
using Telrotec.Domain.Models;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Telrotec.Helpers
{
    /// <summary>
    /// feed数据模板选择
    /// </summary>
    public class FeedDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// 碎片模板
        /// </summary>
        public DataTemplate FragmentTemplate { get; set; }
        /// <summary>
        /// 听模板
        /// </summary>
        public DataTemplate TingTemplate { get; set; }
        /// <summary>
        /// 推荐话题
        /// </summary>
        public DataTemplate RecommendTopicTemplate { get; set; }
        /// <summary>
        /// 文章模板
        /// </summary>
        public DataTemplate ArticleTemplate { get; set; }
        /// <summary>
        /// 推荐文章
        /// </summary>
        public DataTemplate RecommendArticleTemplate { get; set; }
        /// <summary>
        /// 推荐听
        /// </summary>
        public DataTemplate RecommendTingTemplate { get; set; }

        /// <summary>
        /// The items control calls this once per item. The container argument is not used, so the
        /// result depends only on the item's own fields.
        /// </summary>
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var fragment = item as Fragment;
            if (fragment != null)
            {
                // Type values outside the listed cases, including any added later, fall through to
                // RecommendArticleTemplate rather than null.
                switch (fragment.Type)
                {
                    case 2:
                        return FragmentTemplate;
                    case 17:
                        return TingTemplate;
                    case 5:
                        // Order matters for Type 5: a non-empty TingContentId wins even when CType
                        // is 24. For example, Type 5 with CType 24 and a TingContentId set yields
                        // RecommendTingTemplate, while the same item with no TingContentId yields
                        // RecommendTopicTemplate.
                        if (!string.IsNullOrEmpty(fragment.TingContentId))
                        {
                            return RecommendTingTemplate;
                        }
                        else if (fragment.CType == 24)
                        {
                            return RecommendTopicTemplate;
                        }
                        return RecommendArticleTemplate;

                    case 1:
                    case 9:
                    case 15:
                        return ArticleTemplate;

                    default:
                        return RecommendArticleTemplate;
                }
            }

            // Null, or any object that is not a Fragment, gets no template from this selector.
            return null;
        }
    }
}
