/*
 * Declares synchronous get-by-url, insert and clear operations on TingArticle values; none of them
 * returns a Task.
 */
using Telrotec.Domain.Models;

namespace Telrotec.Domain.Interface
{
    public interface ITingArticleService
    {
        TingArticle Get(string url);

        int Insert(TingArticle tingArticle);

        int Clear();
    }
}
