namespace Telrotec.Helpers
{
    /// <summary>
    /// 头部图标项
    /// </summary>
    public class IconHeaderItem
    {
        /// <summary>
        /// 图标被选中之后的Uri
        /// </summary>
        public string SelectedIconUri { get; set; }
        /// <summary>
        /// 图标未被选中之前的Uri
        /// </summary>
        public string UnSelectedIconUri { get; set; }
        /// <summary>
        /// 头部的文字显示
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }
    }
}
