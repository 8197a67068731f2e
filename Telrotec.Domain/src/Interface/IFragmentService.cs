/*
 * Declares asynchronous calls to list, add and delete fragments and to read and post their
 * comments, each returning its payload through RequestResult and ApiResult.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;

namespace Telrotec.Domain.Interface
{
    public interface IFragmentService
    {
        /// <summary>
        /// Unlike GetComment and GetUserFragment, this list pages by a long addTime value with a
        /// limit instead of by start and limit.
        /// </summary>
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetList(int limit, long addTime);
        Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetComment(string auth, string contentId, int start, int limit);
        Task<RequestResult<ApiResult<Fragment>>> Add(string auth, string color, string firstimage, string content);
        /// <summary>
        /// Delete returns a non-generic ApiResult, whereas DeleteFragment returns
        /// ApiResult&lt;OperationResult&gt;.
        /// </summary>
        Task<RequestResult<ApiResult>> Delete(string auth, string contentId);
        Task<RequestResult<ApiResult>> PublishComment(string auth, string content, string contentId, string recid, string reuid);
        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFragment(int uid, int start, int limit);
        Task<RequestResult<ApiResult<OperationResult>>> DeleteFragment(string auth, string contentid);
    }
}
