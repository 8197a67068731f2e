/*
 * Wraps the remote service's endpoints as async calls that each return a RequestResult holding the
 * server's ApiResult for a specific model type. Most methods build a fresh string dictionary of
 * form fields, always add "client" = "1", and pass it with a fixed URL to the inherited Post
 * method, which does the sending and deserializing. The two upload methods instead build multipart
 * content with the auth token and a file part. The class holds no fields, so calls are independent
 * and can come in any order.
 */
using Calnotec.Common.Extensions;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// The base class supplies the Post overloads and the CreateFileContent helper that every
    /// method here depends on.
    /// </summary>
    public class CommonService : ServiceBase, ICommonService
    {
        public async Task<RequestResult<ApiResult<ScreenInfo>>> GetScreenInfo()
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Every form request sends this same client marker, so a new endpoint method should
            // add it too.
            param.Add("client", "1");
            return await Post<ApiResult<ScreenInfo>>("http://api.telrotec.me/pub/screen_newimg", param);
        }

        /// <summary>
        /// Posts the auth token and content id to the like endpoint. The typed result gives the
        /// caller the server's answer.
        /// </summary>
        public async Task<RequestResult<ApiResult<LikeResult>>> AddLike(string auth, string contentId)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            param.Add("client", "1");
            return await Post<ApiResult<LikeResult>>("https://api.telrotec.me/attitude/like", param);
        }

        /// <summary>
        /// AddFav and DelFav send identical fields, and LikeResult deserializes both results. Only
        /// the endpoint path picks whether the favourite is added or removed.
        /// </summary>
        public async Task<RequestResult<ApiResult<LikeResult>>> AddFav(string auth, string contentId)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            param.Add("client", "1");
            return await Post<ApiResult<LikeResult>>("https://api.telrotec.me/fav/add", param);
        }

        public async Task<RequestResult<ApiResult<LikeResult>>> DelFav(string auth, string contentId)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            param.Add("client", "1");
            return await Post<ApiResult<LikeResult>>("https://api.telrotec.me/fav/del", param);
        }

        /// <summary>
        /// Asks whether the user has liked or favourited the content. This lets a page set both
        /// states from one request before calling AddLike, AddFav or DelFav.
        /// </summary>
        public async Task<RequestResult<ApiResult<LikeFavInfo>>> GetIfLikeFav(string auth, string contentId)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            param.Add("client", "1");
            return await Post<ApiResult<LikeFavInfo>>("https://api.telrotec.me/attitude/iflikefav", param);
        }

        public async Task<RequestResult<ApiResult<MessageListResult>>> GetMyMessageList(string auth)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("client", "1");
            return await Post<ApiResult<MessageListResult>>("https://api.telrotec.me/messagebox/list", param);
        }

        /// <summary>
        /// The server's field names differ from the parameter names: signature goes as "desc",
        /// userName as "uname" and userId as "uid". The int values are sent as their ToString text.
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> EditUserInfo(string auth, string userName, string signature, int gender, int userId, string icon)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("desc", signature);
            param.Add("gender", gender.ToString());
            param.Add("icon", icon);
            param.Add("uid", userId.ToString());
            param.Add("uname", userName);
            param.Add("client", "1");
            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/user/edit_userinfo", param);
        }

        /// <summary>
        /// Paged fetch of comments in the user's message box. start and limit pass through
        /// unchanged, so for example start 20 and limit 10 send "start=20" and "limit=10".
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Models.Comment.Comment>>>> GetMyComment(string auth, int start, int limit)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("start", start.ToString());
            param.Add("limit", limit.ToString());
            param.Add("client", "1");
            return await Post<ApiResult<ListResult<Models.Comment.Comment>>>("https://api.telrotec.me/messagebox/comment", param);
        }

        /// <summary>
        /// Removes a comment from the user's received list, identified by its id.
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> DeleteReceiveComment(string auth, string commentId)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("commentid", commentId);
            param.Add("client", "1");
            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/comment/delreceive", param);
        }

        /// <summary>
        /// Sends the image as multipart rather than form fields. The request carries only an "auth"
        /// text part and the file part, with no "client" field.
        /// </summary>
        public async Task<RequestResult<ApiResult<UploadIconResult>>> UploadIcon(string auth, IRandomAccessStream stream)
        {
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(auth), "auth");
            // The file part is built from the caller's stream by CreateFileContent, so the stream
            // must stay open until the Post completes.
            content.Add(CreateFileContent(stream));
            return await Post<ApiResult<UploadIconResult>>("https://api.telrotec.me/user/uploadicon", content);
        }

        /// <summary>
        /// Same request shape as UploadIcon, posted to the general image upload path. The response
        /// is read into the same UploadIconResult type.
        /// </summary>
        public async Task<RequestResult<ApiResult<UploadIconResult>>> UploadImage(string auth, IRandomAccessStream stream)
        {
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(auth), "auth");
            content.Add(CreateFileContent(stream));
            return await Post<ApiResult<UploadIconResult>>("https://api.telrotec.me/user/uploadimg", content);
        }


        /// <summary>
        /// Fetches a page of comments for one piece of content. The request sends the auth token,
        /// so results may depend on the user.
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetComment(string auth, string contentId, int start, int limit)
        {

            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("start", start.ToString());
            param.Add("limit", limit.ToString());
            param.Add("contentid", contentId);
            param.Add("client", "1");
            return await Post<ApiResult<ListResult<FragmentComment>>>("https://api.telrotec.me/comment/getnew", param);
        }

        /// <summary>
        /// Adds a comment to the content identified by contentId. recid and reuid carry the values
        /// the server expects for a reply target; reuid is sent as text.
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> PublishComment(string auth, string content, string contentId, string recid, int reuid)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("content", content);
            param.Add("contentid", contentId);
            param.Add("recid", recid);
            param.Add("reuid", reuid.ToString());
            param.Add("client", "1");
            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/comment/add", param);
        }

        /// <summary>
        /// The three search methods share one endpoint and differ only in the "type" field and the
        /// result model. This one sends "user" and reads UserInfo items.
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<UserInfo>>>> SearchUser(string keyword, int start, int limit)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("keyword", keyword);
            param.Add("start", start.ToString());
            param.Add("limit", limit.ToString());
            param.Add("type", "user");
            param.Add("client", "1");
            return await Post<ApiResult<ListResult<UserInfo>>>("http://api.telrotec.me/search/get", param);
        }

        /// <summary>
        /// Sends type "ting" and reads Fragment items from the shared search endpoint.
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> SearchTing(string keyword, int start, int limit)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("keyword", keyword);
            param.Add("start", start.ToString());
            param.Add("limit", limit.ToString());
            param.Add("type", "ting");
            param.Add("client", "1");
            return await Post<ApiResult<ListResult<Fragment>>>("http://api.telrotec.me/search/get", param);
        }

        /// <summary>
        /// Sends type "content" and reads Fragment items. For example, SearchStory("rain", 0, 20)
        /// posts keyword=rain, start=0, limit=20, type=content and client=1.
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> SearchStory(string keyword, int start, int limit)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("keyword", keyword);
            param.Add("start", start.ToString());
            param.Add("limit", limit.ToString());
            param.Add("type", "content");
            param.Add("client", "1");
            return await Post<ApiResult<ListResult<Fragment>>>("http://api.telrotec.me/search/get", param);
        }
    }
}
