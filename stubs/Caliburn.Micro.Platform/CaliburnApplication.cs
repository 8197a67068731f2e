// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: the application base
// that starts Caliburn (platform provider, assemblies, IoC, Configure) and shows the root view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Caliburn.Micro
{
    public abstract class CaliburnApplication : Application
    {
        private bool isInitialized;

        protected CaliburnApplication()
        {
            UnhandledException += OnUnhandledException;
        }

        protected Frame RootFrame { get; private set; }

        /// <summary>Once: the platform provider, the assemblies, IoC wired to this class, then Configure.</summary>
        protected void Initialize()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            PlatformProvider.Current = new XamlPlatformProvider();
            foreach (var assembly in SelectAssemblies().Where(a => !AssemblySource.Instance.Contains(a)))
            {
                AssemblySource.Instance.Add(assembly);
            }
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual Frame CreateApplicationFrame()
        {
            return new Frame();
        }

        /// <summary>Once: creates RootFrame with CreateApplicationFrame and hands it to PrepareViewFirst(Frame).</summary>
        protected void PrepareViewFirst()
        {
            if (RootFrame != null)
            {
                return;
            }
            RootFrame = CreateApplicationFrame();
            PrepareViewFirst(RootFrame);
        }

        protected virtual void PrepareViewFirst(Frame rootFrame)
        {
        }

        protected void DisplayRootView(Type viewType, object paramter = null)
        {
            Initialize();
            PrepareViewFirst();
            if (Window.Current.Content != RootFrame)
            {
                Window.Current.Content = RootFrame;
            }
            RootFrame.Navigate(viewType, paramter);
            Window.Current.Activate();
        }

        /// <summary>
        /// This navigates RootFrame to the located view type and creates no view model.
        /// Caliburn.Micro instead gets the view model from IoC, binds it to the located view and
        /// sets that view as the window content.
        /// </summary>
        protected void DisplayRootViewFor(Type viewModelType, object parameter = null)
        {
            Initialize();
            var viewType = ViewLocator.LocateTypeForModelType(viewModelType, null, null);
            if (viewType == null)
            {
                throw new InvalidOperationException("No view was found for " + viewModelType.FullName + ".");
            }
            DisplayRootView(viewType, parameter);
        }

        protected virtual void OnUnhandledException(object sender, Windows.UI.Xaml.UnhandledExceptionEventArgs e)
        {
        }
    }
}
