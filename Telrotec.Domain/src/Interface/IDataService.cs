/*
 * Declares the asynchronous calls for listening recommendations, radios and channels,
 * registration, login, the caller's own data and a raw page fetch. Each result comes back as a
 * RequestResult, and every method except GetHtml also wraps the payload in an ApiResult.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Telrotec.Domain.Interface
{
    public interface IDataService
    {
        Task<RequestResult<ApiResult<ListResult<TingInfo1>>>> GetTingRecommend(int start, int limit);
        Task<RequestResult<ApiResult<ListResult<RadioInfo>>>> GetTingRadio(string auth, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<TingInfo1>>>> GetTingRadioDetail(string auth, string radioid, int start, int limit);
        Task<RequestResult<ApiResult<ListResult<ChannelInfo>>>> GetTingChannels();
        Task<RequestResult<ApiResult<ListResult<TingInfo2>>>> GetTingChannelDetail(int type, int start, int limit);
        Task<RequestResult<ApiResult<string>>> GetTingComment();
        Task<RequestResult<ApiResult<UserInfo>>> Registe(string uname, int gender, string email, string passwd);
        /// <summary>
        /// This overload takes the same four fields as the plain Registe overload and adds a
        /// picture stream.
        /// </summary>
        Task<RequestResult<ApiResult<UserInfo>>> Registe(string uname, int gender, string email, string passwd, IRandomAccessStream picture);
        Task<RequestResult<ApiResult<UserInfo>>> Login(string email, string passwd);
        Task<RequestResult<ApiResult<Models.UserProfile>>> GetMyData(string auth);
        Task<RequestResult<string>> GetHtml(string url);
    }
}
