/*
 * A single one-way XAML converter that picks its conversion by the ConverterParameter string. It
 * produces user names and avatar paths with fallbacks, favourite text, write-category labels and
 * icons, album status, comment reference text, media player state text, and visibilities for ads
 * and comment deletion. Each case casts value to the type it expects, so a mismatched binding
 * throws. An unrecognised parameter throws NotImplementedException, and ConvertBack always throws.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Comment;
using Telrotec.Utility;
using Windows.ApplicationModel.Store;
using Windows.Media.Playback;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Telrotec.Converter
{
    /// <summary>
    /// 通用转换器
    /// </summary>
    public class CommonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The parameter must be non-null, because ToString is called on it before any case is
            // chosen.
            switch (parameter.ToString())
            {
                case "mainview_username":
                    var user = (UserInfo)value;
                    // A null user or an empty Uname falls back to the not-logged-in label instead
                    // of blank text.
                    if (user != null && !String.IsNullOrEmpty(user.Uname))
                    {
                        return user.Uname;
                    }
                    else
                        return "未登录";

                case "mainview_usericon":
                    var userIcon = (UserInfo)value;
                    // Uses the same fallback rule as the name: the bundled default avatar is used
                    // when there is no user or no icon.
                    if (userIcon != null && !String.IsNullOrEmpty(userIcon.Icon))
                    {
                        return userIcon.Icon;
                    }
                    else
                        return "ms-appx:///Assets/Images/default_avatar.png";

                case "fav_text":
                    var fav = (Boolean)value;
                    return fav ? "取消收藏" : "收藏";

                case "post_from_text":
                    var from = (string)value;
                    // A null or empty source means original content and gets the create label. An
                    // unknown source name returns null.
                    if (string.IsNullOrEmpty(from))
                        return "创";
                    switch (from)
                    {
                        case "note":
                            return "自由写作";
                        case "feeling":
                            return "知觉";
                        case "wordcard":
                            return "词卡";
                        default:
                            return null;
                    }

                case "write_category_icon":
                    from = (string)value;
                    // Mirrors post_from_text, but an unknown source throws instead of returning
                    // null. Only empty, note, feeling and wordcard are accepted.
                    if (string.IsNullOrEmpty(from))
                        return chuangIconUrl;
                    switch (from)
                    {
                        case "note":
                            return ziyouxiezuoIconUrl;
                        case "feeling":
                            return zhijueIconUrl;
                        case "wordcard":
                            return cikaIconUrl;
                        default:
                            throw new NotImplementedException();
                    }
                case "album_finish_text":
                    // 1 maps to serialising and 2 to finished. Any other int, such as 0, yields an
                    // empty string.
                    var isFinish = (int)value;
                    switch (isFinish)
                    {
                        case 1:
                            return "连载中";
                        case 2:
                            return "已完结";
                        default:
                            return string.Empty;
                    }
                case "mycomment_ref_text":
                    var comment = (Comment)value;
                    // A Recid other than "0" marks a reply to another comment. With "0", the
                    // summary's Typename is inserted; for example, 文章 gives 评论了我的文章. CommentExt
                    // and Summary must be non-null.
                    if (!comment.CommentExt.Recid.Equals("0"))
                        return "评论了我的评论";
                    else
                        return string.Format("评论了我的{0}", comment.Summary.Typename);
                case "mediaplayer_state":
                    var state = (MediaPlayerState)value;
                    return this.ConvertMediaPlayerState(state);
                case "is_ad_visible":
                    // The bound value is ignored here. Ads collapse only while the pay_for_ad
                    // product license is active.
                    var isPayed = CurrentApp.LicenseInformation.ProductLicenses["pay_for_ad"].IsActive;
                    return isPayed ? Visibility.Collapsed : Visibility.Visible;
                case "delete_comment_visible":
                    var commentUser = (UserInfo)value;
                    // The comment author's Uid is compared with the signed-in user's, which comes
                    // from the Caliburn.Micro IoC container. UserInfoManager must be registered
                    // and its User set.
                    var userManager = IoC.Get<UserInfoManager>();
                    return userManager.User.Uid == commentUser.Uid ? Visibility.Visible : Visibility.Collapsed;
                default:
                    throw new NotImplementedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 转换音频播放器状态
        /// </summary>
        private string ConvertMediaPlayerState(MediaPlayerState state)
        {
            // Any state not listed maps to an empty string.
            switch (state)
            {
                case MediaPlayerState.Buffering:
                    return "正在缓冲";
                case MediaPlayerState.Closed:
                    return "已关闭";
                case MediaPlayerState.Opening:
                    return "正在打开";
                case MediaPlayerState.Paused:
                    return "暂停";
                case MediaPlayerState.Playing:
                    return "播放中";
                case MediaPlayerState.Stopped:
                    return "已停止";
                default:
                    return String.Empty;
            }
        }

        #region Field
        /// <summary>
        /// Packaged icon paths returned by the write_category_icon case.
        /// </summary>
        private const string chuangIconUrl = "ms-appx:///Assets/Icons/Write/icon_create.png";
        private const string cikaIconUrl = "ms-appx:///Assets/Icons/Write/icon_wordcard.png";
        private const string ziyouxiezuoIconUrl = "ms-appx:///Assets/Icons/Write/icon_note.png";
        private const string zhijueIconUrl = "ms-appx:///Assets/Icons/Write/icon_feeling.png";

        #endregion
    }
}
