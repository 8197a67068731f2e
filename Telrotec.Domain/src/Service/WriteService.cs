/*
 * Builds form requests for a remote article API and returns the awaited typed result of the
 * inherited Post for each one. Every method fills a string-to-string dictionary with its
 * parameters and posts it to a fixed endpoint URL. The class keeps no state between calls, so
 * callers pass the auth value on each request. GetHot and GetNew share one endpoint and differ
 * only in their sort value.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// 文章
    /// </summary>
    public class WriteService : ServiceBase, IWriteService
    {
        public async Task<RequestResult<ApiResult<WriteCategory>>> GetHomeInfo()
        {
            // The dictionary stays empty, so this request carries no form fields.
            var dic = new Dictionary<string, string>();
      
            return await Post<ApiResult<WriteCategory>>("https://api.writing-app.example/article/writing_new",dic);
        }

        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetHot(int start, int limit)
        {
            // Numbers become decimal strings through ToString, so start 20 and limit 10 are sent
            // as "20" and "10". Dictionary keys must be unique, and a repeated key in this
            // initializer would throw when it runs.
            var dic = new Dictionary<string, string>()
            {
                { "limit",limit.ToString()},
                { "start",start.ToString()},
                {"client","1"},
                {"sort","hot" }
            };
            return await Post<ApiResult<ListResult<Fragment>>>("https://api.writing-app.example/article/latest", dic);
        }
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetNew(int start, int limit)
        {
            // Same fields as GetHot, with "addtime" in place of "hot" for the sort value.
            var dic = new Dictionary<string, string>()
            {
                { "limit",limit.ToString()},
                { "start",start.ToString()},
                {"client","1"},
                {"sort","addtime" }
            };
            return await Post<ApiResult<ListResult<Fragment>>>("https://api.writing-app.example/article/latest", dic);
        }

        public async Task<RequestResult<ApiResult<Fragment>>> GetArticle(string auth, string contentId)
        {
            // The auth and contentId strings go into the form exactly as the caller passes them.
            var dic = new Dictionary<string, string>()
            {
                {"auth",auth},
                {"contentid",contentId},
                { "client","1"},
                { "source","app"},
            };
            return await Post<ApiResult<Fragment>>("https://api.writing-app.example/article/info",dic);
        }

        public async Task<RequestResult<ApiResult<OperationResult>>> AddArticle(string auth, string content, string draftid, string fromid, string postsfrom, string title)
        {
            var dic = new Dictionary<string, string>()
            {
                {"auth",auth},
                {"title",title},
                {"content",content},
                {"contentid",string.Empty},
                {"copyright","1"},
                {"draftid",draftid},
                {"fromid",fromid},
                {"postsfrom",postsfrom},
                {"client","1" }
            };
            return await Post<ApiResult<OperationResult>>("https://api.writing-app.example/article/ios_add", dic);
        }

        public async Task<RequestResult<ApiResult<DraftResult>>> CreateDraft(string auth, string fromid, string postsfrom)
        {
            var dic = new Dictionary<string, string>()
            {
                {"auth",auth},
                {"fromid",fromid},
                {"postsfrom",postsfrom},
                {"client","1" }
            };
            return await Post<ApiResult<DraftResult>>("https://api.writing-app.example/draft/create", dic);
        }

        public async Task<RequestResult<ApiResult<OperationResult>>> DeleteArticle(string auth, string contentid)
        {
            // The caller's contentid selects which article the del endpoint acts on.
            var dic = new Dictionary<string, string>()
            {
                {"auth",auth},
                {"contentid",contentid},
                {"client","1" }
            };
            return await Post<ApiResult<OperationResult>>("https://api.writing-app.example/article/del", dic);
        }
    }
}
