/*
 * Holds one page of results together with its page index, the total count and a flag for more
 * pages.
 */
using System.Collections.Generic;

namespace Calnotec.Utility
{
    public class PagedSource<T>
    {
        public int PageIndex { get; set; }

        public int TotalCount { get; set; }

        public bool HasMore { get; set; }

        public IEnumerable<T> Items { get; set; }
    }
}
