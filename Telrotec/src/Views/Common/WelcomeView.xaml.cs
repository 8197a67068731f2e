using System;
using System.Threading.Tasks;
using Telrotec.Common;
using Telrotec.ViewModels.Common;
using Windows.UI.Xaml;

namespace Telrotec.Views.Common
{
    /// <summary>
    /// The splash page: shown for a moment each time it loads, then it hands over to the main page and leaves the back stack.
    /// </summary>
    public sealed partial class WelcomeView : PageBase
    {
        public WelcomeView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            await Task.Delay(TimeSpan.FromSeconds(2));
            ((WelcomeViewModel)DataContext).Nav2MainPage();
            Frame.BackStack.RemoveAt(Frame.BackStack.Count - 1);
        }
    }
}
