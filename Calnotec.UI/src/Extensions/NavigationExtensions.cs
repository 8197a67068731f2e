using System;
using Caliburn.Micro;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;

namespace Calnotec.UI.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>
        /// Navigates to the view of the view model and hands the view model to setup once the page has
        /// bound it, before the page is loaded.
        /// </summary>
        public static void Navigate<TViewModel>(this INavigationService navigationService, Action<TViewModel> setup)
        {
            NavigatedEventHandler handler = null;
            handler = (sender, e) =>
            {
                navigationService.Navigated -= handler;
                var element = e.Content as FrameworkElement;
                if (element != null && element.DataContext is TViewModel)
                {
                    setup((TViewModel)element.DataContext);
                }
            };
            navigationService.Navigated += handler;
            navigationService.NavigateToViewModel<TViewModel>();
        }
    }
}
