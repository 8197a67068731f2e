/*
 * Declares asynchronous calls for the write home info, hot and new article lists, reading, adding
 * and deleting articles, and creating drafts, each returning its payload through RequestResult and
 * ApiResult.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;

namespace Telrotec.Domain.Interface
{
    public interface IWriteService
    {
        Task<RequestResult<ApiResult<WriteCategory>>> GetHomeInfo();

        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetHot(int start, int limit);

        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetNew(int start, int limit);

        Task<RequestResult<ApiResult<Fragment>>> GetArticle(string auth, string contentId);

        /// <summary>
        /// AddArticle takes the draftid together with the fromid and postsfrom values that
        /// CreateDraft also accepts.
        /// </summary>
        Task<RequestResult<ApiResult<OperationResult>>> AddArticle(string auth, string content, string draftid, string fromid, string postsfrom, string title);

        Task<RequestResult<ApiResult<DraftResult>>> CreateDraft(string auth, string fromid, string postsfrom);

        Task<RequestResult<ApiResult<OperationResult>>> DeleteArticle(string auth, string contentid);
    }
}
