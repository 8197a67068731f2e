/*
 * Declares asynchronous save, delete and paged listing of drafts, each taking an auth string
 * first; Save returns its payload as a string inside ApiResult rather than as a Draft.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;

namespace Telrotec.Domain.Interface
{
    public interface IDraftService
    {
        Task<RequestResult<ApiResult<string>>> Save(string auth, string title, string content, string contentId, string draftId, string fromId, string postFrom);

        Task<RequestResult<ApiResult<OperationResult>>> Delete(string auth, string draftId);

        Task<RequestResult<ApiResult<ListResult<Draft>>>> GetList(string auth, int start, int limit);
    }
}
