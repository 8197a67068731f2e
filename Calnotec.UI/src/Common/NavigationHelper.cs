using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Calnotec.UI.Common
{
    public class LoadStateEventArgs
    {
        public LoadStateEventArgs(object navigationParameter, Dictionary<string, object> pageState)
        {
            NavigationParameter = navigationParameter;
            PageState = pageState;
        }

        public object NavigationParameter { get; private set; }

        /// <summary>
        /// What the page saved when it was left; null on a new navigation.
        /// </summary>
        public Dictionary<string, object> PageState { get; private set; }
    }

    public class SaveStateEventArgs
    {
        public SaveStateEventArgs(Dictionary<string, object> pageState)
        {
            PageState = pageState;
        }

        public Dictionary<string, object> PageState { get; private set; }
    }

    /// <summary>
    /// Keeps a page's state across navigation: the state saved when the page is left is handed back
    /// when the user returns to it, keyed by the page's depth in the frame.
    /// </summary>
    public class NavigationHelper
    {
        private static readonly Dictionary<string, Dictionary<string, object>> frameState = new Dictionary<string, Dictionary<string, object>>();

        private readonly Page page;

        private string pageKey;

        public NavigationHelper(Page page)
        {
            this.page = page;
        }

        public event System.EventHandler<LoadStateEventArgs> LoadState;

        public event System.EventHandler<SaveStateEventArgs> SaveState;

        public event System.EventHandler<NavigationEventArgs> NavigatedTo;

        public event System.EventHandler<NavigationEventArgs> NavigatedFrom;

        public void OnNavigatedTo(NavigationEventArgs e)
        {
            var depth = page.Frame.BackStackDepth;
            pageKey = "Page-" + depth;
            Dictionary<string, object> pageState = null;
            if (e.NavigationMode == NavigationMode.New)
            {
                // A new page drops the saved states of the pages that were ahead of it.
                while (frameState.Remove("Page-" + depth))
                {
                    depth++;
                }
            }
            else
            {
                frameState.TryGetValue(pageKey, out pageState);
            }
            LoadState?.Invoke(this, new LoadStateEventArgs(e.Parameter, pageState));
            NavigatedTo?.Invoke(this, e);
        }

        public void OnNavigatedFrom(NavigationEventArgs e)
        {
            var pageState = new Dictionary<string, object>();
            SaveState?.Invoke(this, new SaveStateEventArgs(pageState));
            frameState[pageKey] = pageState;
            NavigatedFrom?.Invoke(this, e);
        }
    }
}
