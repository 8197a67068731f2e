using Caliburn.Micro;

namespace Calnotec.UI.Common
{
    public static class NavigationServiceExtensions
    {
        /// <summary>
        /// Goes back until the main page (MainView or MainPage) shows, or no page is left to go back to.
        /// </summary>
        public static void BackToMainPage(this INavigationService navigationService)
        {
            while (navigationService.CanGoBack && !IsMainPage(navigationService.CurrentSourcePageType.Name))
            {
                navigationService.GoBack();
            }
        }

        private static bool IsMainPage(string name)
        {
            return name == "MainView" || name == "MainPage";
        }
    }
}
