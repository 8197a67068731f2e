/*
 * Supplies fixed lists of labels and icon descriptors for the main navigation header, the section
 * tabs, the corner menu of the fourth section and the share targets. Every getter builds a
 * brand-new List on each read. Callers can therefore change a returned list without affecting
 * later reads, but every binding or repeated read allocates fresh objects. Entries are
 * IconHeaderItem instances whose URIs point at packaged image assets, and none of them sets Value.
 * MainHeaderList and MainHeaderIcons each hold four entries in the same section order, so index i
 * of one describes the same section as index i of the other.
 */
using System.Collections.Generic;

namespace Telrotec.Helpers
{
    /// <summary>
    /// 全局资源
    /// </summary>
    public class GlobalResource
    {
        /// <summary>
        /// 主界面头部列表
        /// </summary>
        public List<string> MainHeaderList
        {
            // A new four-item list on every get. Its order must stay aligned with MainHeaderIcons,
            // because nothing but position ties a label to its icon.
            get
            {
                var collection = new List<string>();
                collection.Add("Ting");
                collection.Add("阅读");
                collection.Add("发现");
                collection.Add("我");
                return collection;
            }
        }

        /// <summary>
        /// 主界面头部图标列表
        /// </summary>
        public List<IconHeaderItem> MainHeaderIcons
        {
            // These items set both the selected and unselected asset URIs and carry no Title. The
            // label for index i comes from MainHeaderList at the same index, so inserting or
            // reordering an entry here requires the same change there.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { UnSelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_ting.png", SelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_ting_click.png" });
                collection.Add(new IconHeaderItem() { UnSelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_read.png", SelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_read_click.png" });
                collection.Add(new IconHeaderItem() { UnSelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_find.png", SelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_find_click.png" });
                collection.Add(new IconHeaderItem() { UnSelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_me.png", SelectedIconUri = "ms-appx:///Assets/Icons/icon_nav_me_click.png" });
                return collection;
            }
        }

        /// <summary>
        /// 主界面 ‘我’右上角图标合集
        /// </summary>
        public List<IconHeaderItem> MainMeItem
        {
            // Six entries, each pairing a Title with a single asset URI in SelectedIconUri. The
            // list is rebuilt on every read, so caching the result avoids repeated allocation.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/moment.png", UnSelectedIconUri = "", Title = "动态" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/message.png", UnSelectedIconUri = "", Title = "消息" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/draft.png", UnSelectedIconUri = "", Title = "草稿" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/favorite.png", UnSelectedIconUri = "", Title = "收藏" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/download.png", UnSelectedIconUri = "", Title = "下载" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Me/me.png", UnSelectedIconUri = "", Title = "关于" });
                return collection;
            }
        }

        /// <summary>
        /// Ting模块的头部tab
        /// </summary>
        public List<IconHeaderItem> TingTabItems
        {
            // Three tabs, each with a Title and one asset URI in SelectedIconUri. Code that needs
            // the count or a specific tab should read the property once and keep the list, since
            // each get creates new objects.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Ting/ting_wellchosen.png", UnSelectedIconUri = "", Title = "精选" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Ting/ting_radio.png", UnSelectedIconUri = "", Title = "电台" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Ting/ting_channel.png", UnSelectedIconUri = "", Title = "频道" });
                return collection;
            }
        }

        /// <summary>
        /// 阅读模块的头部tab
        /// </summary>
        public List<IconHeaderItem> ReadTabItems
        {
            // Three tabs shaped like TingTabItems. The first title is the same in both lists but
            // the icon assets differ, so the two lists cannot stand in for one another.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Read/read_wellchosen.png", UnSelectedIconUri = "", Title = "精选" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Read/read_wenji.png", UnSelectedIconUri = "", Title = "文集" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Read/read_classic.png", UnSelectedIconUri = "", Title = "分类" });
                return collection;
            }
        }

        /// <summary>
        /// 发现模块的头部tab
        /// </summary>
        public List<IconHeaderItem> MainDiscoverItems
        {
            // Eight entries in the order they are added. Value is never set, so a selection can be
            // identified only by index, Title or icon URI.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_write.png", UnSelectedIconUri = "", Title = "写作" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_fragment.png", UnSelectedIconUri = "", Title = "碎片" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_team.png", UnSelectedIconUri = "", Title = "小组" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_life.png", UnSelectedIconUri = "", Title = "生活馆" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_host_users.png", UnSelectedIconUri = "", Title = "热门用户" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_setting.png", UnSelectedIconUri = "", Title = "设置" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_timer.png", UnSelectedIconUri = "", Title = "Ting定时器" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Discover/icon_found_recommend_app.png", UnSelectedIconUri = "", Title = "应用推荐" });
                return collection;
            }
        }

        /// <summary>
        /// 分享合集
        /// </summary>
        public List<IconHeaderItem> SocialItems
        {
            // Seven share targets. As with the other lists, Value stays unset, so any handling of
            // a chosen target can key only on its Title, its icon URI or its position in this
            // list.
            get
            {
                var collection = new List<IconHeaderItem>();
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/weibo.png", UnSelectedIconUri = "", Title = "微博" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/douban.png", UnSelectedIconUri = "", Title = "豆瓣" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/wechat.png", UnSelectedIconUri = "", Title = "微信朋友" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/wechatcomment.png", UnSelectedIconUri = "", Title = "微信朋友圈" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/sms.png", UnSelectedIconUri = "", Title = "短信" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/email.png", UnSelectedIconUri = "", Title = "邮件" });
                collection.Add(new IconHeaderItem() { SelectedIconUri = "ms-appx:///Assets/Icons/Share/other.png", UnSelectedIconUri = "", Title = "其他" });
                return collection;
            }
        }
    }
}
