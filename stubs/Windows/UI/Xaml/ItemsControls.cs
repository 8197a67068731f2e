// Stand-in of the Windows Runtime (not on these machines): items controls and selection. Items follow
// ItemsSource (and its collection changes), a selector keeps SelectedIndex and SelectedItem in step and
// raises SelectionChanged; no item container is generated, since nothing is laid out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public sealed partial class ItemCollection : ObservableCollection<object>
    {
    }

    /// <summary>No containers are generated here, so none is found.</summary>
    public partial class ItemContainerGenerator
    {
        /// <summary>
        /// Always null in this stub. In WinRT it returns the container that wraps the item, such as
        /// a ListViewItem, once that container has been generated.
        /// </summary>
        public DependencyObject ContainerFromItem(object item)
        {
            return null;
        }

        public DependencyObject ContainerFromIndex(int index)
        {
            return null;
        }

    }

    public partial class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(ItemsControl), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ItemsControl), new PropertyMetadata(null));

        private readonly ItemContainerGenerator generator = new ItemContainerGenerator();

        public ItemsControl()
        {
            Items = new ItemCollection();
            Items.CollectionChanged += (s, e) => OnItemsChanged(e);
        }

        public ItemCollection Items { get; private set; }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public ItemContainerGenerator ItemContainerGenerator
        {
            get { return generator; }
        }

        protected virtual void OnItemsChanged(object e)
        {
        }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            return Items.OfType<UIElement>();
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ItemsControl)d;
            var old = e.OldValue as INotifyCollectionChanged;
            if (old != null)
            {
                old.CollectionChanged -= control.OnSourceCollectionChanged;
            }
            var source = e.NewValue as INotifyCollectionChanged;
            if (source != null)
            {
                source.CollectionChanged += control.OnSourceCollectionChanged;
            }
            control.SyncItems();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncItems();
        }

        private void SyncItems()
        {
            var source = ItemsSource as IEnumerable;
            var items = source == null ? new List<object>() : source.Cast<object>().ToList();
            if (items.SequenceEqual(Items))
            {
                return;
            }
            // Every change to the source, even one added item, clears and refills Items. A
            // Selector sees the clear first, finds its selected item gone and drops the selection,
            // and the adds that follow do not bring it back. WinRT applies the change as it came,
            // and an item still in the list stays selected.
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
            }
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public partial class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; private set; }

        public IList<object> RemovedItems { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class ItemClickEventArgs : RoutedEventArgs
    {
        public object ClickedItem { get; internal set; }
    }

    public partial class ListViewBase : Selector
    {
        public event ItemClickEventHandler ItemClick;
    }

    public partial class ListView : ListViewBase
    {
    }

    public partial class ListBox : Selector
    {
    }

    public partial class FlipView : Selector
    {
        public bool UseTouchAnimationsForAllNavigation { get; set; } = true;
    }

    public partial class ContentPresenter : FrameworkElement
    {
    }

    public partial class FlipViewItem : SelectorItem
    {
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public partial class SelectorItem : ContentControl
    {
    }

    /// <summary>SelectedIndex and SelectedItem always name the same item (-1 and null for none).</summary>
    public partial class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Selector), new PropertyMetadata(-1, OnSelectedIndexChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), new PropertyMetadata(null, OnSelectedItemChanged));

        private bool updating;

        public event SelectionChangedEventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        protected override void OnItemsChanged(object e)
        {
            base.OnItemsChanged(e);
            var index = SelectedItem == null ? -1 : Items.IndexOf(SelectedItem);
            Select(index, index < 0 ? null : SelectedItem);
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (Selector)d;
            var index = (int)e.NewValue;
            if (!selector.updating)
            {
                var valid = index >= 0 && index < selector.Items.Count;
                selector.Select(valid ? index : -1, valid ? selector.Items[index] : null);
            }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (Selector)d;
            if (!selector.updating)
            {
                var index = e.NewValue == null ? -1 : selector.Items.IndexOf(e.NewValue);
                selector.Select(index, index < 0 ? null : e.NewValue, e.OldValue);
            }
        }

        private void Select(int index, object item)
        {
            Select(index, item, SelectedItem);
        }

        private void Select(int index, object item, object oldItem)
        {
            updating = true;
            try
            {
                SelectedIndex = index;
                SelectedItem = item;
            }
            finally
            {
                updating = false;
            }
            if (!Equals(oldItem, item))
            {
                var handler = SelectionChanged;
                if (handler != null)
                {
                    var removed = oldItem == null ? new List<object>() : new List<object> { oldItem };
                    var added = item == null ? new List<object>() : new List<object> { item };
                    handler(this, new SelectionChangedEventArgs(removed, added) { OriginalSource = this });
                }
            }
        }
    }
}
