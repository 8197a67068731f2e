// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: Core's platform
// provider for this host (the UI thread is Windows.UI.Core.CoreDispatcher.Main).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : IPlatformProvider
    {
        private static CoreDispatcher Dispatcher
        {
            get { return CoreDispatcher.Main; }
        }

        public bool InDesignMode
        {
            get { return false; }
        }

        public bool PropertyChangeNotificationsOnUIThread
        {
            get { return true; }
        }

        /// <summary>Queued on the UI thread, as on the phone, even when called from it.</summary>
        public void BeginOnUIThread(Action action)
        {
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => action());
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            if (Dispatcher.HasThreadAccess)
            {
                return action();
            }
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                try
                {
                    await action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        public void OnUIThread(Action action)
        {
            if (Dispatcher.HasThreadAccess)
            {
                action();
                return;
            }
            Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => action()).AsTask().GetAwaiter().GetResult();
        }

        public object GetFirstNonGeneratedView(object view)
        {
            return view;
        }

        /// <summary>Now if the element is loaded, else once on its next Loaded.</summary>
        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            var element = view as FrameworkElement;
            if (element == null)
            {
                return;
            }
            if (element.IsLoaded)
            {
                handler(element);
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                element.Loaded -= loaded;
                handler(element);
            };
            element.Loaded += loaded;
        }

        /// <summary>Nothing is laid out here: the handler runs once, queued on the UI thread.</summary>
        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (view is FrameworkElement)
            {
                BeginOnUIThread(() => handler(view));
            }
        }

        /// <summary>Closing a page's view model goes back in its frame when it can.</summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return token =>
            {
                OnUIThread(() =>
                {
                    var page = views == null ? null : views.OfType<Page>().FirstOrDefault(p => p.Frame != null);
                    var frame = page != null ? page.Frame : Window.Current.Content as Frame;
                    if (frame != null && frame.CanGoBack)
                    {
                        frame.GoBack();
                    }
                });
                return Task.CompletedTask;
            };
        }
    }
}
