/*
 * Backs a user control that renders ItemsSource through an inner items control named List and
 * keeps SelectedItem and SelectedIndex in step with whichever RadioButton is checked. A checked
 * button writes its DataContext to SelectedItem and its position to SelectedIndex. A change to
 * either property finds that item's container and checks the RadioButton inside it. When the list
 * resizes, the selection is applied again, which covers containers that did not yet exist when the
 * property was set.
 */
using System.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Telrotec.Controls
{
    public sealed partial class RadioButtonList
    {


        /// <summary>
        /// DependencyProperty RadioButtonList.ItemTemplate
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate),
            typeof(RadioButtonList), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to -1 for no selection, which is also what IndexOf returns for an item that is
        /// not in ItemsSource.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int),
            typeof(RadioButtonList), new PropertyMetadata(-1, SelectedIndexChangedCallback));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IList),
            typeof(RadioButtonList), new PropertyMetadata(null));

        /// <summary>
        /// DependencyProperty RadioButtonList.SelectedItem
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadioButtonList),
            new PropertyMetadata(null, SelectedItemChangedCallback));


        public RadioButtonList()
        {
            this.InitializeComponent();
            List.SizeChanged += RadioButtonList_SizeChanged;
            List.Loaded += RadioButtonList_Loaded;
        }

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        private void RadioButtonList_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void RadioButtonList_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            ContentPresenter container;
            // SelectedItem takes precedence; SelectedIndex is used only when no item is set.
            if (SelectedItem != null)
            {
                container =
                    (ContentPresenter)List.ItemContainerGenerator.ContainerFromItem(SelectedItem);
                UpdateSelection(container);
            }
            else
            {
                container =
                    (ContentPresenter)List.ItemContainerGenerator.ContainerFromIndex(SelectedIndex);
            }
            UpdateSelection(container);
        }

        private static void SelectedItemChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var list = (RadioButtonList)dependencyObject;
            // Yields null if the item is not in the list or its container has not been generated
            // yet, and UpdateSelection then does nothing.
            var container =
                (ContentPresenter)
                    list.List.ItemContainerGenerator.ContainerFromItem(list.SelectedItem);
            list.UpdateSelection(container);
        }

        private static void SelectedIndexChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var list = (RadioButtonList)dependencyObject;
            var container =
                (ContentPresenter)
                    list.List.ItemContainerGenerator.ContainerFromIndex(list.SelectedIndex);
            list.UpdateSelection(container);
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Runs for a button's Checked event. SelectedItem is set first because the index is looked
        /// up from it. Checking a button from UpdateSelection also comes back here with the same
        /// item. Because the values do not change, the callbacks are not raised again, so the loop
        /// ends.
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            SelectedItem = (sender as RadioButton).DataContext;
            SelectedIndex = ItemsSource.IndexOf(SelectedItem);
        }

        private void UpdateSelection(ContentPresenter container)
        {
            // A null container means there is nothing to check yet; the next SizeChanged pass
            // tries again.
            if (container != null)
            {
                // Assumes the container's first visual child is a RadioButton; any other child
                // makes the cast throw.
                var button = (RadioButton)VisualTreeHelper.GetChild(container, 0);
                button.IsChecked = true;
            }
        }

    }
}
