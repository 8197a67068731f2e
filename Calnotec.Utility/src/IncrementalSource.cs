/*
 * Gives a list control an observable collection that pulls more items on demand through a supplied
 * delegate. LoadMoreItemsAsync only awaits that delegate and then returns an empty result. So the
 * delegate itself has to add the items and keep HasMoreItems, IsLoading and IsRefreshing current.
 * Each property setter raises PropertyChanged only when its value actually changes, so setting the
 * same value again notifies no one.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.UI.Xaml.Data;

namespace Calnotec.Utility
{
    public class IncrementalSource<T> : ObservableCollection<T>, ISupportIncrementalLoading
    {
        /// <summary>
        /// Runs once per LoadMoreItemsAsync request. It must append items to this collection and
        /// set HasMoreItems to false when the source runs out, or the control keeps asking for
        /// more.
        /// </summary>
        private readonly Func<Task> loadMoreFunc;
        private bool isLoading;
        private bool isRefreshing;
        private bool hasMore;

        public int TotalCount { get; private set; }

        public int PageIndex { get; private set; }

        public bool IsLoadFailed { get; set; }

        public IncrementalSource(Func<Task> loadMoreFunc)
        {
            this.loadMoreFunc = loadMoreFunc;

            TotalCount = int.MaxValue;

            PageIndex = 0;

            //默认为true
            HasMoreItems = true;
        }

        public bool IsLoading
        {
            get { return isLoading; }

            set
            {
                if (isLoading != value)
                {
                    isLoading = value;

                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsLoading"));
                }
            }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                if (isRefreshing != value)
                {
                    isRefreshing = value;

                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsRefreshing"));
                }
            }
        }

        public bool HasMoreItems
        {
            // A failed load hides further paging without losing the stored hasMore value, so
            // clearing IsLoadFailed restores it.
            get { return IsLoadFailed ? false : hasMore; }
            set
            {
                if (hasMore != value)
                {
                    hasMore = value;

                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("HasMoreItems"));
                }
            }
        }

        /// <summary>
        /// The requested count is not passed on, so the delegate alone decides how many items one
        /// call loads.
        /// </summary>
        public Windows.Foundation.IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
        {
            return System.Runtime.InteropServices.WindowsRuntime.AsyncInfo.Run(async (ct) =>
            {
                await this.loadMoreFunc();

                // A default LoadMoreItemsResult has Count 0, so the control is told that no items
                // were added, whatever the delegate loaded.
                return new LoadMoreItemsResult();
            });
        }
    }
}
