/*
 * Wraps user-related endpoints of a remote HTTP API as async methods. Each one builds a form of
 * string key-value pairs and passes it, with a fixed URL, to the inherited Post method. It returns
 * Post's RequestResult wrapper, typed to the payload expected from that endpoint. No state is kept
 * between calls, so the methods can be called in any order. Methods that act for the signed-in
 * user take an auth token, every form carries client set to 1, and paging methods pass start and
 * limit through unchanged.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// Each method is a thin request builder with no fields. Any transport, serialization or error
    /// handling is done by the inherited Post, not here.
    /// </summary>
    public class UserService : ServiceBase, IUserService
    {
        /// <summary>
        /// 1热门主播
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetHotAnchorman(string auth, int start, int limit)
        {
            // Integers are sent as text, so start 20 and limit 10 go out as "20" and "10". No
            // range check is made, so zero or negative values reach the server as given.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "client", "1" },
                { "type", "1" }
            };
            var url = "https://api.radioapp.example/pub/hotuser";
            // The generic argument fixes the payload type of the returned RequestResult. It has to
            // match what this endpoint returns.
            return await Post<ApiResult<ListResult<UserInfo>>>(url, form);
        }
        /// <summary>
        /// 热门作者（精选主播）
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetHotAuthor(string auth, int start, int limit)
        {
            // Same URL and form as GetHotAnchorman, except that type is 17 instead of 1. The two
            // calls differ only in that value.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "client", "1" },
                { "type", "17" }
            };
            var url = "https://api.radioapp.example/pub/hotuser";
            return await Post<ApiResult<ListResult<UserInfo>>>(url, form);
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public async Task<RequestResult<ApiResult<UserProfileResult>>> GetUserProfile(string auth, int userId)
        {
            // The payload type here is UserProfileResult. GetMyData expects UserProfile instead,
            // so the two profile calls are not interchangeable.
            var form = new Dictionary<string, string>()
            {
                { "uid", userId.ToString() },
                { "auth", auth },
                { "client", "1" }
            };
            var url = "https://api.radioapp.example/profile/info";
            return await Post<ApiResult<UserProfileResult>>(url, form);
        }
        /// <summary>
        /// 获取用户的语音
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserTing(int uid, int start, int limit)
        {
            // No auth is sent, and results are requested sorted by addtime. GetUserArticle builds
            // an identical form and differs only in its URL.
            var form = new Dictionary<string, string>()
            {
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "sort", "addtime" },
                { "client", "1" }
            };
            var url = "http://api.radioapp.example/profile/ting";
            return await Post<ApiResult<ListResult<Fragment>>>(url, form);
        }

        /// <summary>
        /// 获取用户的文章
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserArticle(int uid, int start, int limit)
        {
            var form = new Dictionary<string, string>()
            {
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "sort", "addtime" },
                { "client", "1" }
            };
            var url = "http://api.radioapp.example/profile/article";
            return await Post<ApiResult<ListResult<Fragment>>>(url, form);
        }

        /// <summary>
        /// 获取用户收藏的文章
        /// type 1 收藏的文章/ 17收藏的语音
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFavArticle(string auth, int uid, int start, int limit)
        {
            // Posts to the same URL as GetUserFavTing with the same keys. The only difference is
            // the type value, 1 here and 17 there.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "type", "1" },
                { "client", "1" }
            };
            var url = "https://api.radioapp.example/user/fav";
            return await Post<ApiResult<ListResult<Fragment>>>(url, form);
        }
        /// <summary>
        /// 获取收藏语音
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFavTing(string auth, int uid, int start, int limit)
        {
            // Apart from type 17, this form matches GetUserFavArticle key for key, so both should
            // change together.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "type", "17" },
                { "client", "1" }
            };
            var url = "https://api.radioapp.example/user/fav";
            return await Post<ApiResult<ListResult<Fragment>>>(url, form);
        }

        /// <summary>
        /// 获取用户关注的用户
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetUserFollowed(string auth, int uid, int start, int limit)
        {
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "client", "1" }
            };
            // The uid is sent twice: in the form under uid and as the id query parameter. For uid
            // 42 the URL ends in follow?id=42. Changing one without the other would send two
            // different ids in one request.
            var url = string.Format("https://api.radioapp.example/profile/follow?id={0}", uid);
            return await Post<ApiResult<ListResult<UserInfo>>>(url, form);
        }

        /// <summary>
        /// 获取用户的粉丝
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetUserFans(string auth, int uid, int start, int limit)
        {
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "uid", uid.ToString() },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "client", "1" }
            };
            // Like GetUserFollowed, the uid goes both into the form and into the id query
            // parameter of the fans URL.
            var url = string.Format("https://api.radioapp.example/profile/fans?id={0}", uid);
            return await Post<ApiResult<ListResult<UserInfo>>>(url, form);
        }

        /// <summary>
        /// 获取用户自己的数据
        /// </summary>
        public async Task<RequestResult<ApiResult<UserProfile>>> GetMyData(string auth)
        {
            // Only client and auth are sent. The user is identified by the auth token alone, with
            // no uid.
            var form = new Dictionary<string, string>()
            {
                { "client", "1" },
                { "auth", auth }
            };
            var url = "https://api.radioapp.example/user/mydata";
            return await Post<ApiResult<UserProfile>>(url, form);
        }

        /// <summary>
        /// 登录用户关注其他用户
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> FollowUser(string auth, int uid)
        {
            // The target user's id goes under the key staruids. UnFollowUser sends an identical
            // form, so the two calls differ only in their endpoint.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "staruids", uid.ToString() },
                { "client", "1" }
            };
            var url = "https://api.radioapp.example/attention/follow";
            return await Post<ApiResult<OperationResult>>(url, form);
        }

        /// <summary>
        /// 登录用户取消关注其他用户
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> UnFollowUser(string auth, int uid)
        {
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "staruids", uid.ToString() },
                { "client", "1" }
            };
            // This mirrors FollowUser apart from the unfollow path. The result is the same
            // OperationResult payload type.
            var url = "https://api.radioapp.example/attention/unfollow";
            return await Post<ApiResult<OperationResult>>(url, form);
        }

        /// <summary>
        /// 关注的发布
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetMyFeed(string auth, int start, int limit)
        {
            // The feed is paged by start and limit and scoped by auth alone. No uid or sort key is
            // sent, unlike the per-user lists above.
            var form = new Dictionary<string, string>()
            {
                { "auth", auth },
                { "start", start.ToString() },
                { "limit", limit.ToString() },
                { "client", "1" }
            };
            var url = "https://api.radioapp.example/user/feed";
            return await Post<ApiResult<ListResult<Fragment>>>(url, form);
        }
    }
}
