/*
 * Declares the paging and loading state a collection exposes, such as page numbers, a count limit,
 * emptiness and more-items flags, and loading and refreshing switches.
 */
using System.Runtime.CompilerServices;

namespace Calnotec.Utility.Extensions
{
    public interface IObservableCollectionExt
    {
        //空
        bool IsShowEmpty { get; set; }

        int MaxCount { get; set; }

        int Page { get; set; }

        int PageCount { get; set; }

        bool IsEmpty { get; }

        bool IsShowHasMore { get; }

        bool HasMore { get; set; }

        bool IsLoading { get; set; }

        bool IsRefreshing { get; set; }
    }
}
