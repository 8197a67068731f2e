// Stand-in of the Windows Runtime (not on these machines): the visual tree, as the element objects hold it.
using System.Linq;

namespace Windows.UI.Xaml.Media
{
    public static partial class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            var element = reference as UIElement;
            return element == null ? 0 : element.VisualChildren().Count();
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return ((UIElement)reference).VisualChildren().ElementAt(childIndex);
        }

        /// <summary>The popups open over the window, the first opened first.</summary>
        public static global::System.Collections.Generic.IReadOnlyList<Windows.UI.Xaml.Controls.Primitives.Popup> GetOpenPopups(Window window)
        {
            return Windows.UI.Xaml.Controls.Primitives.Popup.Open();
        }
    }
}
