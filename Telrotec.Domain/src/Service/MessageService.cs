/*
 * Fetches one page of notify messages by posting auth, paging bounds and a fixed client field
 * through the inherited Post helper.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telrotec.Domain.Service
{
    public class MessageService : ServiceBase, IMessageService
    {
        public async Task<RequestResult<ApiResult<ListResult<NotifyMessage>>>> GetNotifyMessages(string auth, int start, int limit)
        {
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            // Paging values go out unchecked as decimal text, so start 20 becomes "20".
            data.Add("start", start.ToString());
            data.Add("limit", limit.ToString());
            data.Add("client", "1");
            return await Post<ApiResult<ListResult<NotifyMessage>>>("https://api.telrotec.me/messagebox/notify", data);
        }
    }
}
