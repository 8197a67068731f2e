/*
 * Sends draft save, delete and list requests to a remote API through the inherited Post method.
 * Each method builds a new string key/value dictionary from its arguments, always adds client "1",
 * and awaits Post on a fixed URL. It returns Post's wrapped result unchanged. The methods share no
 * state and can be called in any order.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using Telrotec.Domain.Models;
using Telrotec.Domain.Interface;
using System;

namespace Telrotec.Domain.Service
{
	public class DraftService : ServiceBase, IDraftService
	{
		public async Task<RequestResult<ApiResult<string>>> Save(string auth, string title, string content,  string contentId,string draftId, string fromId, string postFrom)
		{
			var dic = new Dictionary<string, string>();
			dic.Add("auth", auth);
			dic.Add("title", title);
			dic.Add("content", content);
            dic.Add("draftid", draftId);
            dic.Add("fromid", fromId);
			dic.Add("postsfrom", postFrom);
			dic.Add("contentid", contentId);
            dic.Add("copyright", "1");
            dic.Add("client", "1");
            return await this.Post<ApiResult<string>>("https://api.telrotec.example/draft/ios_submit",dic);
		}

		/// <summary>
		/// Posts only the token, draft id and client flag.
		/// </summary>
		public async Task<RequestResult<ApiResult<OperationResult>>> Delete(string auth, string draftId)
		{
			var dic = new Dictionary<string, string>();
			dic.Add("auth", auth);
			dic.Add("draftid", draftId);
			dic.Add("client", "1");
			return await this.Post<ApiResult<OperationResult>>("https://api.telrotec.example/draft/del", dic);
		}

		/// <summary>
		/// start and limit are sent as decimal strings; the method passes them through without
		/// checking range or sign.
		/// </summary>
		public async Task<RequestResult<ApiResult<ListResult<Draft>>>> GetList(string auth, int start, int limit)
		{
			var dic = new Dictionary<string, string>();
			dic.Add("auth", auth);
			// For example, start 20 and limit 10 are sent as "20" and "10".
			dic.Add("limit", limit.ToString());
			dic.Add("start", start.ToString());
			dic.Add("client", "1");
			return await this.Post<ApiResult<ListResult<Draft>>>("https://api.telrotec.example/user/draft", dic);
		}
	}
}
