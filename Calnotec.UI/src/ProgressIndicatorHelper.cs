/*
 * Shows and hides the status bar progress indicator of the current view, setting its text before
 * showing it.
 */
using System;
using Windows.UI.ViewManagement;

namespace Calnotec.UI.Utility
{
    public class ProgressIndicatorHelper
    {
        /// <summary>
        /// Being async void, these return before the indicator finishes changing and cannot be
        /// awaited.
        /// </summary>
        public async static void ShowIndicator(string text)
        {
            StatusBar.GetForCurrentView().ProgressIndicator.Text = text;
            await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
        }

        public async static void HideIndicator()
        {
            await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
        }
    }
}
