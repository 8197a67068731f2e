/*
 * An item control that turns a click on its Ting bar into a TingBarClick event with
 * EventArgs.Empty, so the parent reacts without handling the routed click itself.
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
using Telrotec.Domain.Models;

namespace Telrotec.Controls
{
    public sealed partial class TingItemControl
    {
        public event EventHandler TingBarClick;
        public TingItemControl()
        {
            InitializeComponent();
        }

        private void TingBar_OnClick(object sender, RoutedEventArgs e)
        {
            OnTingBarClick();
        }


        private void OnTingBarClick()
        {
            // Copying the delegate before the null check stops a subscriber removed in between
            // from causing a null invocation.
            var handler = TingBarClick;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
