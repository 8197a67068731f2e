/*
 * Absolute HTTP addresses of the backend API, grouped into regions by feature: account, listening
 * home, fragment timeline, writing, operations, comments, messages, reading, users, feed, drafts,
 * search, notifications and groups, plus a report endpoint. Every entry points at the same host
 * and differs only in its path, whose first segment names the service area, such as user, ting,
 * timeline, article or group. Two entries carry a {0} placeholder for string.Format; the rest are
 * bare paths, so any parameters travel separately from these strings. The class holds no state and
 * no logic.
 */
namespace Telrotec.Domain.Core
{
    /// <summary>
    /// Each member is a public const, so the compiler copies its value into every caller. Changing
    /// a host or path means rebuilding every assembly that uses it; otherwise that assembly keeps
    /// the old address.
    /// </summary>
    public class Url
    {
        #region Account

        /// <summary>
        /// This entry sits in the account region but under the pub path, as HotUserUrl does. The
        /// path prefix, not the region, shows which service handles it.
        /// </summary>
        public const string ScreenNewImageUrl = "http://api.telrotec.example/pub/screen_newimg";

        /// <summary>
        /// Registration, login and the user's data all share the user path. The member is spelled
        /// RegisteUrl, and callers must refer to it by that name.
        /// </summary>
        public const string RegisteUrl = "http://api.telrotec.example/user/reg";

        /// <summary>
        /// Like the other account entries, this one has no placeholder, so nothing can be formatted
        /// into it. Request data has to go in the body or be appended by the caller.
        /// </summary>
        public const string LoginUrl = "http://api.telrotec.example/user/login";

        /// <summary>
        /// This is a separate endpoint from ProfileInfoUrl, which lives under the profile path
        /// rather than the user path. The two are not interchangeable.
        /// </summary>
        public const string MyDataUrl = "http://api.telrotec.example/user/mydata";

        #endregion

        #region Home

        /// <summary>
        /// 听首页推荐
        /// </summary>
        public const string TingRecommendUrl = "http://api.telrotec.example/ting/recommend";

        /// <summary>
        /// 听首页电台列表
        /// </summary>
        public const string TingRadioUrl = "http://api.telrotec.example/ting/radio";

        /// <summary>
        /// 听首页电台详情
        /// </summary>
        public const string TingRadioDetailUrl = "http://api.telrotec.example/ting/radio_detail";

        /// <summary>
        /// 听首页专辑分类
        /// </summary>
        public const string TingCategoryUrl = "http://api.telrotec.example/ting/category";

        /// <summary>
        /// 听首页专辑详情
        /// </summary>
        public const string TingChannelDetailUrl = "http://api.telrotec.example/ting/category_detail";

        #endregion

        #region Fragment

        /// <summary>
        /// The icon and image uploads are separate endpoints under the user path, although the rest
        /// of this region uses the timeline and comment paths.
        /// </summary>
        public const string UploadIconUrl = "http://api.telrotec.example/user/uploadicon";

        /// <summary>
        /// This differs from UploadIconUrl only in its last segment, uploadimg against uploadicon.
        /// Both are plain strings, so a typo here is not caught until the request fails at run
        /// time.
        /// </summary>
        public const string UploadImageUrl = "http://api.telrotec.example/user/uploadimg";

        /// <summary>
        /// 动态列表
        /// </summary>
        public const string GetFragmentList = "http://api.telrotec.example/timeline/list";

        /// <summary>
        /// 写状态
        /// </summary>
        public const string AddFragment = "http://api.telrotec.example/timeline/add";

        /// <summary>
        /// 删除状态
        /// </summary>
        public const string DeleteFragment = "http://api.telrotec.example/timeline/del";

        /// <summary>
        /// 评论状态
        /// </summary>
        public const string AddFragmentComment = "http://api.telrotec.example/comment/add";

        /// <summary>
        /// 获取某个人的状态
        /// </summary>
        public const string GetUserFragmentUrl = "http://api.telrotec.example/profile/timeline";

        #endregion


        #region Write

        /// <summary>
        /// 踩碗首页数据
        /// </summary>
        public const string WriteHomeInfoUrl = "http://api.telrotec.example/article/writing_new";

        /// <summary>
        /// 热踩列表
        /// </summary>
        public const string HotWriteUrl = "http://api.telrotec.example/article/latest";

        /// <summary>
        /// 写文章详情页面
        /// </summary>
        public const string WriteArticleInfoUrl = "http://api.telrotec.example/article/info";

        /// <summary>
        /// 直接发布文章
        /// </summary>
        public const string WriteAddUrl = "http://api.telrotec.example/article/ios_add";

        /// <summary>
        /// 保存过草稿的直接发布
        /// </summary>
        public const string CreateDraftUrl = "http://api.telrotec.example/draft/create";

        /// <summary>
        /// 删除文章
        /// </summary>
        public const string ArticleDelUrl = "http://api.telrotec.example/article/del";

        /// <summary>
        /// 删除咔片
        /// </summary>
        public const string FragmentDelUrl = "http://api.telrotec.example/timeline/del";
        #endregion

        #region Operation

        /// <summary>
        /// 添加收藏文章
        /// </summary>
        public const string FavoriteAddUrl = "http://api.telrotec.example/fav/add";

        /// <summary>
        /// 删除收藏文章
        /// </summary>
        public const string FavoriteDelUrl = "http://api.telrotec.example/fav/del";

        /// <summary>
        /// 是否支持该文章
        /// </summary>
        public const string GetIfLikeFavUrl = "http://api.telrotec.example/attitude/iflikefav";

        /// <summary>
        /// 支持该文章
        /// </summary>
        public const string SupportAddUrl = "http://api.telrotec.example/attitude/like";
        #endregion

        #region Comment

        /// <summary>
        /// 获取某篇文章评论
        /// </summary>
        public const string CommentUrl = "http://api.telrotec.example/comment/getnew";

        /// <summary>
        /// 获取某个文章的碗底的评论
        /// </summary>
        public const string AlbumCommentUrl = "http://api.telrotec.example/comment/get_albumcmt";

        /// <summary>
        /// 获取我收到的评论列表
        /// </summary>
        public const string MyMessageListUrl = "http://api.telrotec.example/messagebox/list";
        #endregion

        #region Account

        /// <summary>
        /// 修改个人资料
        /// </summary>
        public const string EditUserInfoUrl = "http://api.telrotec.example/user/edit_userinfo";

        #endregion

        #region Message

        /// <summary>
        /// 获取我的粉丝
        /// </summary>
        public const string GetMyFans = "http://api.telrotec.example/user/edit_userinfo";

        /// <summary>
        /// 获取我的评论列表
        /// </summary>
        public const string GetMyComment = "http://api.telrotec.example/messagebox/comment";

        /// <summary>
        /// 删除收到的评论
        /// </summary>
        public const string DeleteReceiveCommentUrl = "http://api.telrotec.example/comment/delreceive";

        #endregion

        #region Read

        /// <summary>
        /// 读首页推荐
        /// </summary>
        public const string ReadRecommendUrl = "http://api.telrotec.example/read/recommend";

        /// <summary>
        /// 读读首页专辑分类
        /// </summary>
        public const string ReadCategoryUrl = "http://api.telrotec.example/read/category";

        /// <summary>
        /// 读首页专辑分类详情
        /// </summary>
        public const string ReadCategoryDetailUrl = "http://api.telrotec.example/read/category_detail";

        /// <summary>
        /// 读首页专题
        /// </summary>
        public const string ReadAlbumUrl = "http://api.telrotec.example/read/album";
        /// <summary>
        /// 读首页专题详情
        /// </summary>
        public const string ReadAlbumDetailUrl = "http://api.telrotec.example/read/album_detail";
        /// <summary>
        /// 读首页实验室
        /// </summary>
        public const string LivingLabUrl = "http://api.telrotec.example/read/livinglab";
        #endregion

        #region User

        /// <summary>
        /// 获取某个用户信息
        /// </summary>
        public const string ProfileInfoUrl = "http://api.telrotec.example/profile/info";

        /// <summary>
        /// 热踩人推荐
        /// </summary>
        public const string HotUserUrl = "http://api.telrotec.example/pub/hotuser";

        /// <summary>
        /// 获取某个用户的听片段
        /// </summary>
        public const string UserTingUrl = "http://api.telrotec.example/profile/ting";

        /// <summary>
        /// 获取某个人的文章
        /// </summary>
        public const string UserArticleUrl = "http://api.telrotec.example/profile/article";

        /// <summary>
        /// Its neighbours in the user region use the profile path, but favourites are read from the
        /// user path. It also has no id placeholder, unlike the fans and follow entries below.
        /// </summary>
        public const string UserFavUrl = "http://api.telrotec.example/user/fav";


        /// <summary>
        /// This is one of two entries with a query string built in, and string.Format fills its
        /// {0}. For example, string.Format(UserFansUrl, 42) replaces {0} with 42, so the query ends
        /// in id=42. Passing the constant unformatted sends the literal {0} as the id.
        /// </summary>
        public const string UserFansUrl = "http://api.telrotec.example/profile/fans?id={0}";

        /// <summary>
        /// This follows the same pattern as UserFansUrl: the target user id goes into {0}.
        /// string.Format inserts the value's string form without URL encoding, so an id containing
        /// characters such as &amp; or spaces would need encoding first.
        /// </summary>
        public const string GetUserFollowedUrl = "http://api.telrotec.example/profile/follow?id={0}";

        /// <summary>
        /// 关注别人
        /// </summary>
        public const string UserFollowUrl = "http://api.telrotec.example/attention/follow";

        /// <summary>
        /// 取消关注
        /// </summary>
        public const string UserUnFollowUrl = "http://api.telrotec.example/attention/unfollow";
        #endregion

        #region Feed

        /// <summary>
        /// 获取我的feed
        /// </summary>
        public const string GetMyFeedUrl = "http://api.telrotec.example/user/feed";

        #endregion

        #region Draft

        /// <summary>
        /// 获取草稿
        /// </summary>
        public const string DraftUrl = "http://api.telrotec.example/user/draft";

        /// <summary>
        /// 删除草稿
        /// </summary>
        public const string DelDraftUrl = "http://api.telrotec.example/draft/del";

        /// <summary>
        /// 保存草稿
        /// </summary>
        public const string SaveDraftUrl = "http://api.telrotec.example/draft/ios_submit";

        #endregion

        #region Search

        /// <summary>
        /// 搜索
        /// </summary>
        public const string SearchUrl = "http://api.telrotec.example/search/get";

        #endregion


        #region Latest

        /// <summary>
        /// It sits alone in the Latest region, yet it shares the messagebox path with
        /// MyMessageListUrl and GetMyComment.
        /// </summary>
        public const string NotificationMessageUrl = "http://api.telrotec.example/messagebox/notify";

        #endregion

        #region Group

        /// <summary>
        /// 群组首页
        /// </summary>
        public const string GroupHomeUrl = "http://api.telrotec.example/group/group_index";

        /// <summary>
        /// 群组热门话题
        /// </summary>
        public const string GroupHotTopicUrl = "http://api.telrotec.example/group/posts_hotlist";

        /// <summary>
        /// 群组话题详情
        /// </summary>
        public const string GroupTopicDetailUrl = "http://api.telrotec.example/group/posts_info";

        /// <summary>
        /// 群组话题评论列表
        /// </summary>
        public const string GroupTopicCommentUrl = "http://api.telrotec.example/group/posts_comment";

        /// <summary>
        /// 热门群组
        /// </summary>
        public const string GroupHotGroupUrl = "http://api.telrotec.example/group/group_list";

        /// <summary>
        /// 获取群组信息
        /// </summary>
        public const string GetGroupInfoUrl = "http://api.telrotec.example/group/group_info";

        /// <summary>
        /// 获取群组的话题列表
        /// </summary>
        public const string GetGroupTopicUrl = "http://api.telrotec.example/group/posts_list";

        /// <summary>
        /// 获取群组主贴
        /// </summary>
        public const string GetGroupDescUrl = "http://api.telrotec.example/group/group_detail";

        /// <summary>
        /// 加入群组
        /// </summary>
        public const string JoinGroupUrl = "http://api.telrotec.example/group/member_add";

        /// <summary>
        /// 退出群
        /// </summary>
        public const string ExitGroupUrl = "http://api.telrotec.example/group/member_del";

        /// <summary>
        /// 我加入的群
        /// </summary>
        public const string GroupMyJoinUrl = "http://api.telrotec.example/group/my_join";

        /// <summary>
        /// 我参加的活动
        /// </summary>
        public const string GroupMyCommentUrl = "http://api.telrotec.example/group/my_comment";

        /// <summary>
        /// 我发起的活动
        /// </summary>
        public const string GroupMyPostsUrl = "http://api.telrotec.example/group/my_posts";

        /// <summary>
        /// Deleting a group comment has its own endpoint under the group path. It is separate from
        /// the comment path that DeleteReceiveCommentUrl uses.
        /// </summary>
        public const string GroupDelCommentUrl = "http://api.telrotec.example/group/comment_del";
        #endregion

        /// <summary>
        /// Report stands outside every region and, unlike most members, has no Url suffix. It is
        /// the only entry under the report path.
        /// </summary>
        public const string Report = "http://api.telrotec.example/report/add";
    }
}
