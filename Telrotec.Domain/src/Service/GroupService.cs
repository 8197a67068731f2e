/*
 * Wraps the group and topic endpoints of a remote HTTP API, each call sending a form-encoded POST
 * and returning a RequestResult that wraps an ApiResult payload. Most methods fill a fresh string
 * dictionary, always including client=1, and pass it with an endpoint URL to the inherited Post
 * helper. The two topic-list queries instead go through AnalyzeTopicResult, which sends the
 * request itself and drops list entries that have no title before rebuilding the typed result.
 * Failures there come back as an ErrorMessage instead of an exception. Calls depend on no shared
 * state and need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Comment;
using Telrotec.Domain.Models.Group;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// Holds no fields, so each request is built only from its method's arguments plus fixed
    /// values.
    /// </summary>
    public class GroupService : ServiceBase, IGroupService
    {
        /// <summary>
        /// 获取电台小组首页列表
        /// </summary>
        public async Task<RequestResult<ApiResult<GroupHomeResult>>> GetGroupHomeList()
        {
            var param = new Dictionary<string, string>();
            // The home list sends only this client marker and no auth token, so its result does
            // not depend on who is signed in.
            param.Add("client", "1");

            return
                await
                    Post<ApiResult<GroupHomeResult>>(
                        "http://api.telrotec.me/group/group_index", param);
        }

        /// <summary>
        /// 获取热门话题列表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> GetHotTopic(int start, int limit)
        {
            var param = new Dictionary<string, string>();
            // Each key is added once; Dictionary.Add throws ArgumentException if the same key is
            // added twice, so keep keys unique when extending these builders.
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            // GetNewTopic posts to this same URL and differs only in sending "addtime" here, so
            // the sort value alone picks the ordering.
            param.Add("sort", "hot");
            param.Add("client", "1");

            // Routed through AnalyzeTopicResult rather than Post so that untitled entries are
            // filtered out of the list.
            return await AnalyzeTopicResult("http://api.telrotec.me/group/posts_hotlist", param);
        }

        /// <summary>
        /// 解析话题数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private async Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> AnalyzeTopicResult(string url, Dictionary<string, string> param)
        {
            // Encodes the pairs as key=value joined by '&', e.g. limit=20, start=0, sort=hot,
            // client=1 become a body like "limit=20&start=0&sort=hot&client=1".
            var postParam = new FormUrlEncodedContent(param);

            // GZip decompression lets ReadAsStringAsync below return the inflated JSON text when
            // the server compresses the response.
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.GZip,
                MaxRequestContentBufferSize = int.MaxValue
            };

            // The HttpClient(handler) constructor takes ownership of the handler by default, so
            // disposing the client here also disposes the handler created above.
            using (var client = new HttpClient(handler))
            {
                try
                {
                    //发送请求并获取相应回应数据
                    HttpResponseMessage response =
                        await client.PostAsync(url, postParam);

                    // Throws HttpRequestException for any non-success status, which the catch
                    // below reports as a network problem.
                    response.EnsureSuccessStatusCode();

                    string sResponse = await response.Content.ReadAsStringAsync();
                    // List items are deserialized as untyped objects so each can be checked as a
                    // JObject before conversion to TopicInfo.
                    var result =
                        JsonConvert.DeserializeObject<ApiResult<ListResult<object>>>(sResponse);

                    var topics = new List<TopicInfo>();
                    // If the parsed result, its Data or its List is null, or an item is not a JSON
                    // object, the resulting exception falls to the final catch and is reported as
                    // an unknown error.
                    foreach (JObject p in result.Data.List.ToArray())
                    {
                        // A missing title, a JSON null title (JValue renders null as an empty
                        // string) or an empty title all skip the entry.
                        if (p["title"] == null || string.IsNullOrEmpty(p["title"].ToString()))
                        {
                            continue;
                        }

                        // A field that cannot convert to its TopicInfo type throws a
                        // JsonException, which turns the whole call into the parse-failure result,
                        // not just this entry.
                        topics.Add(p.ToObject<TopicInfo>());
                    }

                    // Totals and other metadata are copied unchanged, so after filtering, e.g. 3
                    // items with 1 untitled, List holds 2 while Total still carries the server's
                    // count.
                    return new RequestResult<ApiResult<ListResult<TopicInfo>>>()
                    {
                        Content = new ApiResult<ListResult<TopicInfo>>()
                        {
                            Message = result.Message,
                            Result = result.Result,
                            Data = new ListResult<TopicInfo>()
                            {
                                List = topics,
                                IsMyself = result.Data.IsMyself,
                                TingTotal = result.Data.TingTotal,
                                PostsTotal = result.Data.PostsTotal,
                                RadioInfo = result.Data.RadioInfo,
                                SendUserInfo = result.Data.SendUserInfo,
                                Total = result.Data.Total
                            }
                        }
                    };
                }
                catch (JsonException)
                {
                    // Covers malformed JSON in the response as well as per-item conversion errors.
                    return new RequestResult<ApiResult<ListResult<TopicInfo>>>
                    {
                        ErrorMessage = "数据解析失败"
                    };
                }
                catch (HttpRequestException)
                {
                    // These specific catches must come before catch (Exception); C# rejects a more
                    // general catch placed ahead of a more specific one.
                    return new RequestResult<ApiResult<ListResult<TopicInfo>>>
                    {
                        ErrorMessage = "咦！网络出了点问题~~"
                    };
                }
                catch (System.Net.WebException)
                {
                    // Transport failures surfaced as WebException get the same network message as
                    // HTTP status failures.
                    return new RequestResult<ApiResult<ListResult<TopicInfo>>>
                    {
                        ErrorMessage = "咦！网络出了点问题~~"
                    };
                }
                catch (Exception)
                {
                    // Last resort for any other failure, including the null-reference and cast
                    // cases in the parsing above.
                    return new RequestResult<ApiResult<ListResult<TopicInfo>>>
                    {
                        ErrorMessage = "发生未知错误"
                    };
                }
            }
        }

        /// <summary>
        /// 获取最新话题列表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> GetNewTopic(int start, int limit)
        {
            var param = new Dictionary<string, string>();
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            // Same endpoint as GetHotTopic; only this sort value differs.
            param.Add("sort", "addtime");
            param.Add("client", "1");

            // Uses the same filtering path, so untitled entries are dropped here too.
            return await AnalyzeTopicResult("http://api.telrotec.me/group/posts_hotlist", param);
        }

        /// <summary>
        /// 获取话题详情
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="auth"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<TopicDetailResult>>> GetTopicDetail(string contentId, string auth)
        {
            // The auth token is sent alongside the content id, so the detail can vary with the
            // signed-in user.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            // Requests ascending order for the detail call, while GetTopicComment asks for "desc".
            param.Add("sort", "asc");
            param.Add("client", "1");

            return
               await Post<ApiResult<TopicDetailResult>>("https://api.telrotec.me/group/posts_info", param);
        }

        /// <summary>
        /// 获取话题评论列表
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="contentId"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<Comment>>>> GetTopicComment(string auth, string contentId, int start, int limit)
        {
            // start and limit are sent as their decimal strings for paging; the method adds no
            // range checks.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("contentid", contentId);
            // Comments in this list are requested in descending order.
            param.Add("sort", "desc");
            param.Add("client", "1");

            return await Post<ApiResult<ListResult<Comment>>>("https://api.telrotec.me/group/posts_comment", param);
        }

        /// <summary>
        /// 获取热门小组列表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<GroupInfo>>>> GetHotGroup(int start, int limit)
        {
            // Hot groups are listed without an auth token.
            var param = new Dictionary<string, string>();
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("sort", "hot");
            param.Add("client", "1");

            return await Post<ApiResult<ListResult<GroupInfo>>>("http://api.telrotec.me/group/group_list", param);
        }

        /// <summary>
        /// 取得小组资料
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupDetail(string auth, string groupId)
        {
            // GetGroupDetail, GetGroupTopic and GetGroupDesc all deserialize into GroupInfoResult
            // and differ only in endpoint and, for topics, the paging fields.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("groupid", groupId);
            param.Add("client", "1");

            return await Post<ApiResult<GroupInfoResult>>("https://api.telrotec.me/group/group_info", param);
        }

        /// <summary>
        /// 取得小组话题
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupTopic(string auth, string groupId, int start, int limit)
        {
            // Unlike the topic-list queries, group topics go through Post, so untitled entries are
            // not filtered.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("groupid", groupId);
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("client", "1");

            return await Post<ApiResult<GroupInfoResult>>("https://api.telrotec.me/group/posts_list", param);
        }

        /// <summary>
        /// 取得小组介绍
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupDesc(string auth, string groupId)
        {
            // Sends the same three fields as GetGroupDetail; only the endpoint differs.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("groupid", groupId);
            param.Add("client", "1");

            return await Post<ApiResult<GroupInfoResult>>("https://api.telrotec.me/group/group_detail", param);
        }

        /// <summary>
        /// 加入小组
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<OperationResult>>> JoinGroup(string auth, string groupId)
        {
            // Join and exit send identical parameters; only the endpoint decides which operation
            // runs.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("groupid", groupId);
            param.Add("client", "1");

            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/group/member_add", param);
        }

        /// <summary>
        /// 退出小组
        /// </summary>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<OperationResult>>> ExitGroup(string auth, string groupId)
        {
            // The outcome is returned as an OperationResult inside the ApiResult, as with
            // JoinGroup.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("groupid", groupId);
            param.Add("client", "1");

            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/group/member_del", param);
        }

        /// <summary>
        /// 获取我加入的小组列表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<GroupInfo>>>> MyJoin(string auth, int start, int limit)
        {
            // The "my" lists identify the user only through the auth token; no user id is sent.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("client", "1");

            return await Post<ApiResult<ListResult<GroupInfo>>>("https://api.telrotec.me/group/my_join", param);
        }

        /// <summary>
        /// 获取我的评论列表
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<Comment>>>> MyComment(string auth, int start, int limit)
        {
            // Same paging fields as MyJoin, against the comment endpoint.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("client", "1");

            return await Post<ApiResult<ListResult<Comment>>>("https://api.telrotec.me/group/my_comment", param);
        }

        /// <summary>
        /// 获取我的发布列表
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> MyPosts(string auth, int start, int limit)
        {
            // The user's own posts go through Post, so, unlike the hot and new topic lists,
            // entries without a title are kept.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("limit", limit.ToString());
            param.Add("start", start.ToString());
            param.Add("client", "1");

            return await Post<ApiResult<ListResult<TopicInfo>>>("https://api.telrotec.me/group/my_posts", param);
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="contentId"></param>
        /// <param name="groupId"></param>
        /// <param name="commentId"></param>
        /// <returns></returns>
        public async Task<RequestResult<ApiResult<OperationResult>>> DelComment(string auth, string contentId, string groupId, string commentId)
        {
            // Deletion sends the content, group and comment ids together with auth, so callers
            // need all three ids for the comment.
            var param = new Dictionary<string, string>();
            param.Add("auth", auth);
            param.Add("contentid", contentId);
            param.Add("groupid", groupId);
            param.Add("commentid", commentId);
            param.Add("client", "1");

            return await Post<ApiResult<OperationResult>>("https://api.telrotec.me/group/comment_del", param);
        }
    }
}
