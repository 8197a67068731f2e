/*
 * Declares asynchronous calls for reading recommendations, categories, albums, album comments and
 * living-lab fragments. Each returns its payload through RequestResult and ApiResult, and only the
 * album detail and album comment calls take an auth string.
 */
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Read;
using System.Threading.Tasks;

namespace Telrotec.Domain.Interface
{
    public interface IReadService
    {
        Task<RequestResult<ApiResult<ListResult<ReadItem>>>> GetRecommend(int start, int limit);

        Task<RequestResult<ApiResult<ListResult<ReadCategory>>>> GetReadCategory();

        /// <summary>
        /// The category is selected by an int type, not by a string id.
        /// </summary>
        Task<RequestResult<ApiResult<ListResult<ReadItem>>>> GetReadCategoryDetail(int type, int start, int limit);

        Task<RequestResult<ApiResult<ListResult<ReadAlbum>>>> GetReadAlbum(int start, int limit);

        Task<RequestResult<ApiResult<ReadAlbumResult>>> GetReadAlbumDetail(string auth, string albumId);

        Task<RequestResult<ApiResult<ListResult<FragmentComment>>>> GetAlbumComment(string auth, string albumId, int start, int limit);

        Task<RequestResult<ApiResult<ListResult<Fragment>>>> GetLivingLab(int start, int limit);
    }
}
