/*
 * An observable list that also carries paging and loading flags as bindable properties. Every flag
 * change and every collection change also raises notices for the derived IsEmpty and
 * IsShowHasMore. Views showing an empty placeholder or a load-more footer therefore update without
 * the caller raising anything.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Calnotec.Utility.Extensions
{
    /// <summary>
    /// A list that carries its paging state (page size, more to load, loading, refreshing) for the views.
    /// </summary>
    public class ObservableCollectionExt<T> : ObservableCollection<T>, IObservableCollectionExt
    {
        private bool isShowEmpty;
        private int maxCount;
        private int page;
        private int pageCount = 20;
        /// <summary>
        /// Starts true, so IsShowHasMore turns true as soon as the first item arrives.
        /// </summary>
        private bool hasMore = true;
        private bool isLoading;
        private bool isRefreshing;

        public bool IsShowEmpty
        {
            get { return isShowEmpty; }
            set { Change(ref isShowEmpty, value); }
        }

        public int MaxCount
        {
            get { return maxCount; }
            set { Change(ref maxCount, value); }
        }

        public int Page
        {
            get { return page; }
            set { Change(ref page, value); }
        }

        public int PageCount
        {
            get { return pageCount; }
            set { Change(ref pageCount, value); }
        }

        /// <summary>
        /// Nothing in the list and nothing being fetched.
        /// </summary>
        public bool IsEmpty
        {
            // False while a load or refresh runs, even when there are no items.
            get { return Count == 0 && !IsLoading && !IsRefreshing; }
        }

        /// <summary>
        /// The "more" footer shows under items when more can be loaded.
        /// </summary>
        public bool IsShowHasMore
        {
            get { return HasMore && Count > 0; }
        }

        public bool HasMore
        {
            get { return hasMore; }
            set { Change(ref hasMore, value); }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set { Change(ref isLoading, value); }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { Change(ref isRefreshing, value); }
        }

        /// <summary>
        /// The derived notices follow the base CollectionChanged, so the bindings they wake read
        /// the new Count.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            OnPropertyChanged(new PropertyChangedEventArgs("IsEmpty"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsShowHasMore"));
        }

        /// <summary>
        /// An equal value raises nothing. CallerMemberName supplies the property's own name; for
        /// example, setting Page from 1 to 2 raises Page, IsEmpty and IsShowHasMore.
        /// </summary>
        private void Change<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            OnPropertyChanged(new PropertyChangedEventArgs("IsEmpty"));
            OnPropertyChanged(new PropertyChangedEventArgs("IsShowHasMore"));
        }
    }
}
