using System;
using Caliburn.Micro;

namespace Telrotec.ViewModels
{
    /// <summary>
    /// One entry of the message page: its title and icon, with the counts the server reports.
    /// </summary>
    public class ViewItem : PropertyChangedBase
    {
        private int totalCount;
        private int unReadCount;

        public string Title { get; set; }

        public Uri Image { get; set; }

        public int TotalCount
        {
            get { return totalCount; }
            set { Set(ref totalCount, value); }
        }

        public int UnReadCount
        {
            get { return unReadCount; }
            set { Set(ref unReadCount, value); }
        }
    }
}
