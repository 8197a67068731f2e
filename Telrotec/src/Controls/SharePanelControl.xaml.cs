/*
 * A share picker panel driven by a window manager. Clicking an item raises ShareItemClick with
 * that item's Title and then closes the window through WindowManager. OnClose raises the same
 * event with null, so subscribers can tell a chosen target from a cancelled panel.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Telrotec.Helpers;
using Calnotec.Utility.Helpers;

namespace Telrotec.Controls
{
    public sealed partial class SharePanelControl : IWindowHandler
    {
        public event EventHandler<string> ShareItemClick;
        public SharePanelControl()
        {
            this.InitializeComponent();
        }

        private void ListViewBase_OnItemClick(object sender, ItemClickEventArgs e)
        {
            // ClickedItem is cast directly, so every item in the list must be an IconHeaderItem or
            // the click throws an invalid cast.
            var item = (IconHeaderItem)e.ClickedItem;
            OnShareItemClick(item.Title);
            WindowManager.Close();
        }

        private void OnShareItemClick(string e)
        {
            var handler = ShareItemClick;
            if (handler != null) handler(this, e);
        }

        #region IWindowHandler
        public IWindowManager WindowManager { get; set; }
        public void OnClose()
        {
            OnShareItemClick(null);
        }
        #endregion
    }
}
