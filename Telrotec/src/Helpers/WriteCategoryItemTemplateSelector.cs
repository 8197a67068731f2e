/*
 * Chooses the XAML data template for each list item from its WriteCategoryInfo data. An item whose
 * Title is non-empty is shown as a header. An item with an empty Title is matched on Postsfrom,
 * and with Postsfrom also empty it gets the create template. Anything that is not a
 * WriteCategoryInfo gets the fallback template.
 */
using Telrotec.Domain.Models;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Telrotec.Helpers
{
    /// <summary>
    /// 写片模板选择器
    /// </summary>
    public class WriteCategoryItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// 标题模板
        /// </summary>
        public DataTemplate HeaderTemplate { get; set; }
        /// <summary>
        /// 心情模板
        /// </summary>
        public DataTemplate FeelingConentTemplate { get; set; }
        /// <summary>
        /// 单词卡模板
        /// </summary>
        public DataTemplate WordcardConentTemplate { get; set; }
        /// <summary>
        /// 创造模板
        /// </summary>
        public DataTemplate CreateConentTemplate { get; set; }
        /// <summary>
        /// 笔记本模板
        /// </summary>
        public DataTemplate NoteBookConentTemplate { get; set; }
        /// <summary>
        /// 其他数据模板
        /// </summary>
        public DataTemplate OtherDataTemplate { get; set; }

        /// <summary>
        /// 模板处理
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        protected override Windows.UI.Xaml.DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // A null item, or an object of any other type, leaves category null and goes to
            // OtherDataTemplate.
            var category = item as WriteCategoryInfo;
            if (category == null) return OtherDataTemplate;

            //判断标题
            if (string.IsNullOrEmpty(category.Title))
            {
                //获取具体数据
                if (!string.IsNullOrEmpty(category.Postsfrom))
                {
                    // Matching is exact and case-sensitive, so a value such as "Note" falls to the
                    // default branch.
                    switch (category.Postsfrom)
                    {
                        case "note"://笔记
                            return NoteBookConentTemplate;
                        case "feeling"://心情
                            return FeelingConentTemplate;
                        case "wordcard"://单词卡
                            return WordcardConentTemplate;
                        default:
                            return OtherDataTemplate;
                    }
                }

                //无数据，显示创造
                return CreateConentTemplate;
            }

            // Title takes priority over Postsfrom, so an item with Title "Today" and Postsfrom
            // "note" still gets HeaderTemplate.
            return HeaderTemplate;
        }
    }
}
