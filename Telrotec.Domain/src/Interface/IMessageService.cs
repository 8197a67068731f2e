/*
 * Declares one asynchronous call that returns a page of notify messages for the given auth string.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;

namespace Telrotec.Domain.Interface
{
    public interface IMessageService
    {
        Task<RequestResult<ApiResult<ListResult<NotifyMessage>>>> GetNotifyMessages(string auth, int start, int limit);
    }
}
