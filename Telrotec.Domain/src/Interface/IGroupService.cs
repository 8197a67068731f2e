/*
 * Declares the asynchronous calls for group home data, hot and new topics, topic details and
 * comments, group details, membership, and the caller's own joined groups, comments and posts.
 * Payloads come back through RequestResult and ApiResult, and each paged call takes start and
 * limit.
 */
using Telrotec.Domain.Models;
using System.Threading.Tasks;
using Telrotec.Domain.Models.Comment;
using Telrotec.Domain.Models.Group;

namespace Telrotec.Domain.Interface
{
    public interface IGroupService
    {
        Task<RequestResult<ApiResult<GroupHomeResult>>> GetGroupHomeList();

        Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> GetHotTopic(int start, int limit);

        Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> GetNewTopic(int start, int limit);

        /// <summary>
        /// auth defaults to null, which makes it the only optional parameter in these service
        /// interfaces, so callers may omit it.
        /// </summary>
        Task<RequestResult<ApiResult<TopicDetailResult>>> GetTopicDetail(string contentId, string auth = null);

        Task<RequestResult<ApiResult<ListResult<Models.Comment.Comment>>>> GetTopicComment(string auth, string contentId, int start, int limit);

        Task<RequestResult<ApiResult<ListResult<GroupInfo>>>> GetHotGroup(int start, int limit);

        /// <summary>
        /// GetGroupDetail, GetGroupTopic and GetGroupDesc all return GroupInfoResult, so one
        /// payload type carries the detail, topic page and description results.
        /// </summary>
        Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupDetail(string auth, string groupId);

        Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupTopic(string auth, string groupId, int start, int limit);

        Task<RequestResult<ApiResult<GroupInfoResult>>> GetGroupDesc(string auth, string groupId);

        Task<RequestResult<ApiResult<OperationResult>>> JoinGroup(string auth, string groupId);

        /// <summary>
        /// Leaves the group.
        /// </summary>
        Task<RequestResult<ApiResult<OperationResult>>> ExitGroup(string auth, string groupId);

        Task<RequestResult<ApiResult<ListResult<GroupInfo>>>> MyJoin(string auth, int start, int limit);

        Task<RequestResult<ApiResult<ListResult<Models.Comment.Comment>>>> MyComment(string auth, int start, int limit);

        Task<RequestResult<ApiResult<ListResult<TopicInfo>>>> MyPosts(string auth, int start, int limit);

        /// <summary>
        /// Deleting a comment needs the contentId and groupId in addition to the commentId.
        /// </summary>
        Task<RequestResult<ApiResult<OperationResult>>> DelComment(string auth, string contentId, string groupId, string commentId);
    }
}
