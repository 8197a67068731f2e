/*
 * Supplies its view with a fixed list of recommended apps and opens the one the user taps through
 * the system launcher. The constructor creates an empty observable collection. OnViewLoaded fills
 * it with seven hard-coded entries once the view has loaded. AppTapped receives one of those
 * entries, records an analytics event, and launches a URI built from the entry's Guid. Items is
 * the only state shared between these steps.
 */
using System;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Windows.System;
using Telrotec.Models;
using UmengSDK;

namespace Telrotec.ViewModels.Common
{
    /// <summary>
    /// 推荐应用ViewModel
    /// </summary>
    public class RecommendAppViewModel : ViewModelBase
    {
        /// <summary>
        /// 推荐应用列表
        /// </summary>
        public ObservableCollection<RecommendAppInfo> Items { get; set; }

        /// <summary>
        /// 初始化ViewModel
        /// </summary>
        public RecommendAppViewModel()
        {
            // The collection is created here, so the view binds to a non-null, empty list before
            // OnViewLoaded fills it. Items has a plain auto-property setter that raises no change
            // notification, so a bound view would not see a replacement collection.
            Items = new ObservableCollection<RecommendAppInfo>();
        }

        /// <summary>
        /// 页面加载完成通知
        /// </summary>
        /// <param name="view"></param>
        protected override void OnViewLoaded(object view)
        {
            // The base handler runs before any items are added.
            base.OnViewLoaded(view);

            // The entries are added one at a time, and each Add raises its own collection-changed
            // notification. The view therefore shows them in the order of these calls. Nothing
            // clears Items first, so each call of this method appends to what is already there.
            Items.Add(new RecommendAppInfo()
            {
                Description = "【WP8.1专属】用想象力换一种生活方式，我们就是一群想象家，用想象寻觅隐匿在生活中的乐趣。想象家发现并分享美好的事物，我们关注艺术、摄影、独立出版、影视、图书、互联网。",
                Guid = "ae73f91b-2b23-4c5f-ade6-7395d8f0c2f2",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/dca21337-c491-435a-8ae0-0f73460415a2?imageType=ws_icon_large",
                Name = "想象生活"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "【WP8.1专属】肉丁生活栏目提供各种生活中的小创意。丰富的DIY手工制作教程和创意家居、创意生活图片案例让你在家中轻松制作各种玩具、饰品和生活用品。来肉丁网学习手工制作,让你的生活更加丰富多彩！",
                Guid = "f7f8c533-6288-42ee-ac06-2d9f04b39be5",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/245bb3f2-24ce-4fb9-9d82-899d4f9be7b8?imageType=ws_icon_large",
                Name = "肉丁生活"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "【WP8.1专属】女生福利——女生秘密只属于女生的匿名倾诉交流圈。 每一个女生都是折翼的天使，生活在感性的世界里，天生需要通过倾诉交流来排解感性的情绪。无论是否有开心的事情、难过的事情、无法决定的事情，你都可以在这里倾诉或者寻求其他蜜蜜们的帮助。这里的蜜蜜们，都有一颗温柔善良的心，带着一颗包容的心欢迎所有的女生们到来。在这里，说说情感小秘密、遇见瘦身化妆美容小伙伴、秀出美丽自拍照、聊聊星座和看看每周星座运势、讨论下大姨妈那些事、探讨私密的两性话题、探索灵异事件、建立拉拉小基地...女生们加入我们的闺蜜圈大家庭，享受只有女生才有的福利吧。蜜蜜们，等你来哦。",
                Guid = "ac25b2c3-60f2-4603-8c70-687b65c3dc48",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/5f52ed82-cbf9-4a25-8a3f-45f3027d569a?imageType=ws_icon_large",
                Name = "女生秘密"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "助手类应用中用户体验NO.1，设计风格NO.1，内容更新速度NO.1，是其他助手类工具无法超越的。你绝对不会后悔的安装选择。",
                Guid = "86f26f7d-c4de-4a49-ac51-9ae63fc334f6",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/6aed3afe-b751-4f0e-9648-8712112d7d42?imageType=ws_icon_large",
                Name = "微疯客手机助手"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "安装酷七手机助手，您将拥有海量精品应用。如QQ,新浪微博,驾车,导航,贴纸天气,天火烧怪,腾讯微博,老虎宝典,高德地图,美图秀秀,酷我,微信,图钉,zaker,易信,水果忍者,优酷,诺基亚,鲜果联播,斗地主,狼来啦,塔防游戏,360,手机卫士,天天爱消除,天天飞车,天天炫斗,天天星连萌,WP8,2048,京东商城,极品飞车,植物大战僵尸,PPS,爱奇艺,UC浏览器等,脸萌,墨迹天气,天天跑酷,快播,支付宝钱包,文件夹,电视直播,来电归属地,世界杯等",
                Guid = "9d22d8a7-0910-4cfb-b5e2-c2ea63ca63bc",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/601ae370-7773-4483-a07f-88c680cb63ee?imageType=ws_icon_large",
                Name = "酷七手机助手"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "业余时间开发了这款凤凰新闻客户端，希望能给广大新闻爱好者和凤凰网忠实粉丝一个用户体验好的客户端，WP一定会有凤凰浴火重生的时期，凤凰愿与您同在。",
                Guid = "d1e52764-2593-4fbe-ab61-63da6e664ae4",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/46cf8f56-b2ff-4404-8435-7cb8cfc35eda?imageType=ws_icon_large",
                Name = "凤凰新闻"
            });

            Items.Add(new RecommendAppInfo()
            {
                Description = "爱音悦Windows Phone 手机必备MV神器！80万支最全，最高清的MV免费观看，独家首发让您第一时间看好音乐。无论您钟爱欧美、华语或是韩流、日系，都能满足您的口味与需求",
                Guid = "8ce13a86-7450-4938-9ec0-5701b3a40c8c",
                Icon = "http://cdn.marketplaceimages.windowsphone.com/v8/images/debda85d-41d9-42d6-ae31-68823aa54b1b?imageType=ws_icon_large",
                Name = "爱音悦"
            });
        }

        /// <summary>
        /// 打开应用商店详情页面
        /// </summary>
        public async void AppTapped(RecommendAppInfo recommendApp)
        {
            UmengAnalytics.TrackEvent("app_recommend_tapped");
            // The Guid is put unchanged into the query string. For example, the first entry yields
            // "zune:navigate?appid=ae73f91b-2b23-4c5f-ade6-7395d8f0c2f2". The analytics event is
            // sent before the awaited launch, so it is recorded whatever the launch result.
            await Launcher.LaunchUriAsync(new Uri(string.Format("zune:navigate?appid={0}", recommendApp.Guid)));
        }
    }
}
