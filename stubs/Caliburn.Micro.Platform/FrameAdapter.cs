// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: the navigation service
// (Windows Phone 8.1 flavour) over the root frame.
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Phone.UI.Input;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Caliburn.Micro
{
    public interface INavigationService
    {
        event NavigatedEventHandler Navigated;

        /// <summary>Raised on a hardware back press before the service goes back; a handler may set Handled.</summary>
        event EventHandler<BackPressedEventArgs> BackPressed;

        bool CanGoBack { get; }

        Type CurrentSourcePageType { get; }

        object CurrentContent { get; }

        bool Navigate(Type sourcePageType, object parameter = null);

        void GoBack();

        void NavigateToViewModel(Type viewModelType, object parameter = null);
    }

    /// <summary>
    /// Binds a page that arrives without a DataContext to its view model (parameters injected, then
    /// activated), deactivates the view model of a page left and not kept in the cache, and goes back
    /// on the hardware back key unless a BackPressed handler took it.
    /// </summary>
    public class FrameAdapter : INavigationService
    {
        private readonly Frame frame;

        private FrameworkElement current;

        public FrameAdapter(Frame frame)
        {
            this.frame = frame;
            current = frame.Content as FrameworkElement;
            frame.Navigated += OnNavigated;
            HardwareButtons.BackPressed += OnHardwareBackPressed;
        }

        public event NavigatedEventHandler Navigated;

        public event EventHandler<BackPressedEventArgs> BackPressed;

        public bool CanGoBack
        {
            get { return frame.CanGoBack; }
        }

        public Type CurrentSourcePageType
        {
            get { return frame.CurrentSourcePageType; }
        }

        public object CurrentContent
        {
            get { return frame.Content; }
        }

        public bool Navigate(Type sourcePageType, object parameter = null)
        {
            return frame.Navigate(sourcePageType, parameter);
        }

        public void GoBack()
        {
            frame.GoBack();
        }

        public void NavigateToViewModel(Type viewModelType, object parameter = null)
        {
            var viewType = ViewLocator.LocateTypeForModelType(viewModelType, null, null);
            if (viewType == null)
            {
                throw new InvalidOperationException("No view was found for " + viewModelType.FullName + ".");
            }
            Navigate(viewType, parameter);
        }

        protected virtual void OnHardwareBackPressed(object sender, BackPressedEventArgs e)
        {
            if (!CoreDispatcher.Main.HasThreadAccess)
            {
                // The phone raises the key on the UI thread; a press from elsewhere is handled there.
                CoreDispatcher.Main.RunAsync(CoreDispatcherPriority.Normal, () => OnHardwareBackPressed(sender, e)).AsTask().GetAwaiter().GetResult();
                return;
            }
            var handler = BackPressed;
            if (handler != null)
            {
                handler(this, e);
                if (e.Handled)
                {
                    return;
                }
            }
            if (CanGoBack)
            {
                e.Handled = true;
                GoBack();
            }
        }

        protected virtual void OnNavigated(object sender, NavigationEventArgs e)
        {
            var old = current;
            current = e.Content as FrameworkElement;
            var oldPage = old as Page;
            var deactivate = old == null ? null : old.DataContext as IDeactivate;
            if (old != current && deactivate != null && (oldPage == null || oldPage.NavigationCacheMode == NavigationCacheMode.Disabled))
            {
                Observe(deactivate.DeactivateAsync(false, CancellationToken.None));
            }
            if (current != null && current.DataContext == null)
            {
                BindViewModel(current, e.Parameter);
            }
            var navigated = Navigated;
            if (navigated != null)
            {
                navigated(this, e);
            }
        }

        protected virtual void BindViewModel(FrameworkElement view, object parameter)
        {
            var viewModel = ViewModelLocator.LocateForView(view);
            if (viewModel == null)
            {
                return;
            }
            TryInjectParameters(viewModel, parameter);
            ViewModelBinder.Bind(viewModel, view, null);
            var activate = viewModel as IActivate;
            if (activate != null)
            {
                Observe(activate.ActivateAsync(CancellationToken.None));
            }
        }

        /// <summary>A "caliburn://...?Name=value&amp;..." parameter sets the named properties; any other sets "Parameter".</summary>
        protected virtual void TryInjectParameters(object viewModel, object parameter)
        {
            var type = viewModel.GetType();
            var text = parameter as string;
            if (text != null && text.StartsWith("caliburn://", StringComparison.Ordinal))
            {
                var query = new Uri(text).Query.TrimStart('?');
                foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var at = pair.IndexOf('=');
                    var name = Unescape(at < 0 ? pair : pair.Substring(0, at));
                    SetProperty(viewModel, type, name, at < 0 ? string.Empty : Unescape(pair.Substring(at + 1)));
                }
            }
            else if (parameter != null)
            {
                SetProperty(viewModel, type, "Parameter", parameter);
            }
        }

        private static void SetProperty(object target, Type type, string name, object value)
        {
            var property = ConventionManager.GetPropertyCaseInsensitive(type, name);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, MessageBinder.CoerceValue(property.PropertyType, value, null));
            }
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        /// <summary>A failure of the task surfaces where the phone would show it: on the UI thread's UnhandledException.</summary>
        private static async void Observe(Task task)
        {
            await task;
        }
    }
}
