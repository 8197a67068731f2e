/*
 * Declares the asynchronous calls for screen info, comments, search, likes and favourites,
 * messages, profile edits and image uploads. Every method returns a Task whose result wraps the
 * payload in ApiResult inside RequestResult, so a caller awaits and then unwraps two layers. Each
 * call that returns a ListResult takes start and limit, and each method that takes an auth string
 * takes it as its first argument.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Telrotec.Domain.Interface
{
    public interface ICommonService
    {
        Task<RequestResult<ApiResult<Models.ScreenInfo>>> GetScreenInfo();
        Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetComment(string auth, string contentId, int start, int limit);
        /// <summary>
        /// Here recid is a string and reuid is an int, while IFragmentService.PublishComment takes
        /// reuid as a string, so one value cannot be passed to both calls unchanged.
        /// </summary>
        Task<RequestResult<ApiResult<OperationResult>>> PublishComment(string auth, string content, string contentId, string recid, int reuid);
        Task<RequestResult<ApiResult<ListResult<UserInfo>>>> SearchUser(string keyword, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> SearchTing(string keyword, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> SearchStory(string keyword, int start, int limit);
        Task<RequestResult<ApiResult<LikeResult>>> AddLike(string auth, string contentId);
        Task<RequestResult<ApiResult<LikeResult>>> AddFav(string auth, string contentId);
        Task<RequestResult<ApiResult<LikeResult>>> DelFav(string auth, string contentId);
        Task<RequestResult<ApiResult<LikeFavInfo>>> GetIfLikeFav(string auth, string contentId);
        Task<RequestResult<ApiResult<MessageListResult>>> GetMyMessageList(string auth);
        Task<RequestResult<ApiResult<OperationResult>>> EditUserInfo(string auth, string userName, string signature, int gender, int userId, string icon);
        /// <summary>
        /// The type is written as Models.Comment.Comment because the using directive for
        /// Telrotec.Domain.Models imports its types but not the nested Comment namespace.
        /// </summary>
        Task<RequestResult<ApiResult<ListResult<Models.Comment.Comment>>>> GetMyComment(string auth, int start, int limit);
        Task<RequestResult<ApiResult<OperationResult>>> DeleteReceiveComment(string auth, string commentId);
        Task<RequestResult<ApiResult<UploadIconResult>>> UploadIcon(string auth, IRandomAccessStream stream);
        Task<RequestResult<ApiResult<UploadIconResult>>> UploadImage(string auth, IRandomAccessStream stream);
    }
}
