/*
 * Base view model that attaches itself, at construction, to the PageBase then shown in the root
 * frame. It subscribes to four events of that page's NavigationHelper and passes them to virtual
 * methods that do nothing until overridden. PageBase builds view models during its OnNavigatedTo,
 * after replacing the helper these handlers attach to.
 */
using System.Diagnostics.CodeAnalysis;
using Telrotec.Helpers;
using Windows.UI.Xaml.Controls;
using Calnotec.UI.Common;
using Caliburn.Micro;
using Windows.UI.Xaml.Navigation;

namespace Telrotec.Common
{
    public class ViewModelBase : Screen
    {
        private readonly ObservableDictionary defaultViewModel;

        protected GlobalSettingManager GlobalSettingManager
        {
            get { return IoC.Get<GlobalSettingManager>(); }
        }

        public ObservableDictionary DefaultViewModel
        {
            get { return defaultViewModel; }
        }

        protected PageBase Page { get; private set; }

        protected NavigationHelper NavigationHelper
        {
            // Reads through Page on every call, so it follows a helper that PageBase replaced
            // later, unlike the constructor's subscriptions. It throws when Page is null.
            get { return Page.NavigationHelper; }
        }

        public ViewModelBase()
        {
            defaultViewModel = new ObservableDictionary();

            if (!Windows.ApplicationModel.DesignMode.DesignModeEnabled)
            {
                // The casts require the window content to be a Frame showing a PageBase. In the
                // designer this block is skipped and Page stays null.
                var rootFrame = (Frame)Windows.UI.Xaml.Window.Current.Content;
                Page = (PageBase)rootFrame.Content;
                if (Page != null)
                {
                    Page.NavigationHelper.LoadState += NavigationLoadState;
                    Page.NavigationHelper.SaveState += NavigationSaveState;
                    Page.NavigationHelper.NavigatedFrom += NavigationOnNavigatedFrom;
                    Page.NavigationHelper.NavigatedTo += NavigationOnNavigatedTo;
                }
            }
        }

        protected virtual void NavigationOnNavigatedTo(object sender, NavigationEventArgs e)
        {
        }

        protected virtual void NavigationOnNavigatedFrom(object sender, NavigationEventArgs e)
        {
        }

        protected virtual void NavigationLoadState(object sender, LoadStateEventArgs e)
        {
        }

        protected virtual void NavigationSaveState(object sender, SaveStateEventArgs e)
        {
        }
    }
}
