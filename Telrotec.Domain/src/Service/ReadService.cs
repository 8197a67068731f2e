/*
 * Wraps read-service endpoints. Each method builds a new string dictionary of request fields,
 * always including client set to "1", and passes it with a fixed endpoint address to the inherited
 * generic Post. It returns Post's RequestResult wrapping the typed ApiResult. The methods share no
 * state and can be called in any order; paging methods send start as an offset and limit as a page
 * size.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Read;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// Post comes from ServiceBase, so every call here depends on that base for sending the request
    /// and parsing the reply.
    /// </summary>
    public class ReadService:ServiceBase,IReadService
    {
        /// <summary>
        /// 获取首页推荐的内容
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<ReadItem>>>> GetRecommend(int start, int limit)
        {
            // A new dictionary per call keeps requests independent, and since Dictionary.Add
            // throws on a repeated key, each field is added exactly once.
            var form = new Dictionary<string, string>();
            form.Add("limit", limit.ToString());
            form.Add("start", start.ToString());
            // notoday and client are sent as fixed values, so only start and limit vary between
            // calls; for example, start 20 and limit 10 send "20" and "10".
            form.Add("notoday", "1");
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<ReadItem>>>("http://api.readapp.example/read/recommend",form);
        }

        /// <summary>
        /// 获取阅读类型
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<ReadCategory>>>> GetReadCategory()
        {
            var form = new Dictionary<string, string>();
            // There is no start or limit here, so the category list is requested in a single call.
            form.Add("latestpic", "1");
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<ReadCategory>>>("http://api.readapp.example/read/category", form);
        }

        public async Task<RequestResult<ApiResult<ListResult<ReadItem>>>> GetReadCategoryDetail(int type, int start, int limit)
        {
            // type is sent as its integer text beside the paging fields, and sort is fixed to
            // addtime, so callers cannot choose another order.
            var form = new Dictionary<string, string>();
            form.Add("limit", limit.ToString());
            form.Add("start", start.ToString());
            form.Add("type", type.ToString());
            form.Add("sort", "addtime");
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<ReadItem>>>("http://api.readapp.example/read/category_detail", form);
        }

        /// <summary>
        /// 获取专辑列表
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<ReadAlbum>>>> GetReadAlbum(int start,int limit)
        {
            // Only paging fields plus client are sent, with no sort or filter fields.
            var form = new Dictionary<string, string>();
            form.Add("limit", limit.ToString());
            form.Add("start", start.ToString());
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<ReadAlbum>>>("http://api.readapp.example/read/album", form);
        }

         /// <summary>
         /// 获取专辑详情
         /// </summary>
         /// <param name="auth"></param>
         /// <param name="albumId"></param>
         /// <returns></returns>
        public async Task<RequestResult<ApiResult<ReadAlbumResult>>> GetReadAlbumDetail(string auth,string albumId)
        {
            // albumId and auth are passed through unchanged, and the reply is a single
            // ReadAlbumResult rather than a paged list.
            var form = new Dictionary<string, string>();
            form.Add("albumid", albumId);
            form.Add("auth", auth);
            form.Add("client", "1");
            return await Post<ApiResult<ReadAlbumResult>>("https://api.readapp.example/read/album_detail", form);
        }

        /// <summary>
        /// 获取专辑评论
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="albumId"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetAlbumComment(string auth,string albumId,int start,int limit)
        {
            // Paging is combined with albumid and auth, so each page of comments belongs to one
            // album.
            var form = new Dictionary<string, string>();
            form.Add("start",start.ToString());
            form.Add("limit", limit.ToString());
            form.Add("albumid", albumId);
            form.Add("auth", auth);
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<FragmentComment>>>("https://api.readapp.example/comment/get_albumcmt", form);
        }

        public async Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetLivingLab(int start,int limit)
        {
            // The form matches GetReadAlbum's paging form, but the reply is typed as a list of
            // Fragment.
            var form = new Dictionary<string, string>();
            form.Add("start", start.ToString());
            form.Add("limit", limit.ToString());
            form.Add("client", "1");
            return await Post<ApiResult<ListResult<Fragment>>>("http://api.readapp.example/read/livinglab", form);
        }
    }
}
