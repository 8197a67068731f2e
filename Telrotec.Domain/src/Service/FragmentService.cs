/*
 * Wraps remote timeline and comment endpoints behind typed async calls. Each method builds a
 * dictionary of form fields, always adds client set to "1", and passes it with an endpoint URL to
 * the inherited Post. The awaited result comes back already typed. The methods share no state: any
 * auth value is supplied by the caller on every call. Delete and DeleteFragment post identical
 * fields to the same endpoint but read the reply as different result types.
 */
using Telrotec.Domain.Models;
using Telrotec.Domain.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Telrotec.Domain;

namespace Telrotec.Domain.Service
{
    public class FragmentService : ServiceBase, IFragmentService
    {
        /// <summary>
        /// Unlike GetUserFragment, this always starts at offset 0, so paging depends only on limit
        /// and the optional addTime cutoff.
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetList(int limit,long addTime)
        {
            var data = new Dictionary<string, string>();
            data.Add("limit", limit.ToString());
            data.Add("start", "0");
            data.Add("client", "1");
            // Only a positive addTime is sent. For addTime 0 the request carries just limit, start
            // and client, so the server gets no time filter.
            if (addTime > 0)
            {
                data.Add("addtime", addTime.ToString());
            }
            return await this.Post<ApiResult<ListResult<Fragment>>>("https://api.telrotec.example/timeline/list", data);
        }

        /// <summary>
        /// 获取说说评论
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetComment(string auth,string contentId,int start,int limit)
        {
            // Paging is caller-controlled. For start 20 and limit 10, both values are sent as
            // decimal strings alongside the content id.
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            data.Add("limit", limit.ToString());
            data.Add("start", start.ToString());
            data.Add("contentid", contentId);
            data.Add("client", "1");
            return await this.Post<ApiResult<ListResult<FragmentComment>>>("https://api.telrotec.example/comment/getnew",data);
        }

        /// <summary>
        /// 发布说说
        /// </summary>
        public async Task<RequestResult<ApiResult<Fragment>>> Add(string auth,string color,string firstimage,string content)
        {
            // All four caller strings are added exactly as given, with no checks for empty values.
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            data.Add("color", color);
            data.Add("content", content);
            data.Add("firstimage", firstimage);
            data.Add("client", "1");
            return await this.Post<ApiResult<Fragment>>("https://api.telrotec.example/timeline/add", data);
        }

        /// <summary>
        /// 删除说说
        /// </summary>
        public async Task<RequestResult<ApiResult>> Delete(string auth,string contentId)
        {
            // Reads the reply only as a plain ApiResult. DeleteFragment sends the same request but
            // also parses an OperationResult payload.
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            data.Add("contentid", contentId);
            data.Add("client", "1");
            return await this.Post<ApiResult>("https://api.telrotec.example/timeline/del",data);
        }

        /// <summary>
        /// 发表评论
        /// </summary>
        public async Task<RequestResult<ApiResult>> PublishComment(string auth, string content, string contentId, string recid, string reuid)
        {
            // recid and reuid are forwarded unchanged, and every call includes both keys.
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            data.Add("content", content);
            data.Add("contentid", contentId);
            data.Add("recid", recid);
            data.Add("reuid", reuid);
            data.Add("client", "1");
            return await this.Post<ApiResult>("https://api.telrotec.example/comment/add", data);
        }

        /// <summary>
        /// 获取个人说说
        /// </summary>
        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetUserFragment(int uid, int start, int limit)
        {
            // No auth is sent. The target user is chosen only by the numeric uid.
            var data = new Dictionary<string, string>();
            data.Add("uid", uid.ToString());
            data.Add("limit", limit.ToString());
            data.Add("start", start.ToString());
            data.Add("client", "1");
            return await this.Post<ApiResult<ListResult<Fragment>>>("https://api.telrotec.example/profile/timeline", data);
        }

        /// <summary>
        /// 删除说说
        /// </summary>
        public async Task<RequestResult<ApiResult<OperationResult>>> DeleteFragment(string auth, string contentid)
        {
            // Same endpoint and fields as Delete. Callers that need the operation payload use this
            // method.
            var data = new Dictionary<string, string>();
            data.Add("auth", auth);
            data.Add("contentid", contentid);
            data.Add("client", "1");
            return await this.Post<ApiResult<OperationResult>>("https://api.telrotec.example/timeline/del", data);
        }
    }
}
