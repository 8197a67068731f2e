// Stand-in of the Windows Runtime (not on these machines): flyouts. Showing one writes one line to the
// console in place of showing it, then raises Opened; hiding it raises Closed.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public partial class FlyoutBase : DependencyObject
    {
        private bool isOpen;

        public event EventHandler<object> Opened;

        public event EventHandler<object> Closed;

        /// <summary>
        /// The placement target is not used here, whereas the Windows Runtime places the flyout by
        /// that element.
        /// </summary>
        public void ShowAt(FrameworkElement placementTarget)
        {
            if (isOpen)
            {
                return;
            }
            isOpen = true;
            Console.WriteLine("[flyout] " + Describe());
            Raise(Opened);
        }

        public void Hide()
        {
            if (!isOpen)
            {
                return;
            }
            isOpen = false;
            Raise(Closed);
        }

        internal virtual string Describe()
        {
            return GetType().Name;
        }

        private void Raise(EventHandler<object> handler)
        {
            if (handler != null)
            {
                handler(this, null);
            }
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public partial class MenuFlyoutItemBase : Control
    {
    }

    public partial class MenuFlyoutItem : MenuFlyoutItemBase
    {
        public string Text { get; set; }
    }

    public partial class MenuFlyout : FlyoutBase
    {
        public MenuFlyout()
        {
            Items = new List<MenuFlyoutItemBase>();
        }

        public IList<MenuFlyoutItemBase> Items { get; private set; }

        internal override string Describe()
        {
            return string.Join(" / ", Items.OfType<MenuFlyoutItem>().Select(i => i.Text));
        }
    }
}
