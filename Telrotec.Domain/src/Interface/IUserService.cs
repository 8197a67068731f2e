/*
 * Declares asynchronous calls for hot anchormen and authors, another user's profile, works,
 * favourites, follows and fans, the caller's own data and feed, and following or unfollowing. Each
 * returns its payload through RequestResult and ApiResult, and each list call takes start and
 * limit.
 */
using System.Threading.Tasks;
using Telrotec.Domain.Models;

namespace Telrotec.Domain.Interface
{
    public interface IUserService
    {
        Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetHotAnchorman(string auth, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetHotAuthor(string auth, int start, int limit);
        Task<RequestResult<ApiResult<UserProfileResult>>> GetUserProfile(string auth, int userId);
        /// <summary>
        /// GetUserTing and GetUserArticle take only a uid and paging values, while the favourite,
        /// followed and fan lists also take an auth string.
        /// </summary>
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserTing(int uid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserArticle(int uid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFavArticle(string auth, int uid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFavTing(string auth, int uid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetUserFollowed(string auth, int uid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<UserInfo>>>> GetUserFans(string auth, int uid, int start, int limit);

        Task<RequestResult<ApiResult<UserProfile>>> GetMyData(string auth);

        Task<RequestResult<ApiResult<OperationResult>>> FollowUser(string auth, int uid);

        Task<RequestResult<ApiResult<OperationResult>>> UnFollowUser(string auth, int uid);

        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetMyFeed(string auth, int start, int limit);
    }
}
