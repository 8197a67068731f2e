// Stand-in of the Windows Runtime (not on these machines): how the phone starts and re-activates an app.
// AppHost is the host's part: it creates the app on the UI thread and hands it its launch and activations.
using System;
using System.Collections.Generic;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Windows.ApplicationModel.Activation
{
    public enum ActivationKind
    {
        Launch = 0,
        Protocol = 4,
        PickFileContinuation = 1002,
        WebAuthenticationBrokerContinuation = 1005
    }

    public enum ApplicationExecutionState { NotRunning, Running, Suspended, Terminated, ClosedByUser }

    public interface IActivatedEventArgs
    {
        ActivationKind Kind { get; }

        ApplicationExecutionState PreviousExecutionState { get; }
    }

    public interface IContinuationActivatedEventArgs : IActivatedEventArgs
    {
        ValueSet ContinuationData { get; }
    }

    public partial class ActivatedEventArgs : IActivatedEventArgs
    {
        internal ActivatedEventArgs(ActivationKind kind)
        {
            Kind = kind;
            // Every activation made here reports the app as already running, except a launch,
            // which reports NotRunning; on the phone the system fills this in with the state the
            // app was actually in.
            PreviousExecutionState = ApplicationExecutionState.Running;
        }

        public ActivationKind Kind { get; private set; }

        public ApplicationExecutionState PreviousExecutionState { get; internal set; }
    }

    public sealed partial class LaunchActivatedEventArgs : ActivatedEventArgs
    {
        /// <summary>
        /// Public here so the host can build it from a plain argument string; the platform's
        /// activation argument classes have no public constructor and are created only by the
        /// system.
        /// </summary>
        public LaunchActivatedEventArgs(string arguments)
            : base(ActivationKind.Launch)
        {
            Arguments = arguments;
            PreviousExecutionState = ApplicationExecutionState.NotRunning;
        }

        public string Arguments { get; private set; }
    }

    public sealed partial class ProtocolActivatedEventArgs : ActivatedEventArgs
    {
        public ProtocolActivatedEventArgs(Uri uri)
            : base(ActivationKind.Protocol)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public sealed partial class FileOpenPickerContinuationEventArgs : ActivatedEventArgs, IContinuationActivatedEventArgs
    {
        public FileOpenPickerContinuationEventArgs(IReadOnlyList<StorageFile> files, ValueSet continuationData)
            : base(ActivationKind.PickFileContinuation)
        {
            Files = files;
            ContinuationData = continuationData;
        }

        public IReadOnlyList<StorageFile> Files { get; private set; }

        public ValueSet ContinuationData { get; private set; }
    }
}

namespace Windows.Security.Authentication.Web
{
    public enum WebAuthenticationStatus { Success, UserCancel, ErrorHttp }

    public sealed partial class WebAuthenticationResult
    {
        /// <summary>
        /// Public here so a result can be built directly; on the phone only the web authentication
        /// broker creates this class.
        /// </summary>
        public WebAuthenticationResult(WebAuthenticationStatus responseStatus, string responseData, uint responseErrorDetail)
        {
            ResponseStatus = responseStatus;
            ResponseData = responseData;
            ResponseErrorDetail = responseErrorDetail;
        }

        public WebAuthenticationStatus ResponseStatus { get; private set; }

        /// <summary>The URL the sign-in ended on, with its code.</summary>
        public string ResponseData { get; private set; }

        public uint ResponseErrorDetail { get; private set; }
    }
}

namespace Windows.ApplicationModel.Activation
{
    using Windows.Security.Authentication.Web;

    public sealed partial class WebAuthenticationBrokerContinuationEventArgs : ActivatedEventArgs, IContinuationActivatedEventArgs
    {
        public WebAuthenticationBrokerContinuationEventArgs(WebAuthenticationResult result, ValueSet continuationData)
            : base(ActivationKind.WebAuthenticationBrokerContinuation)
        {
            WebAuthenticationResult = result;
            ContinuationData = continuationData;
        }

        public WebAuthenticationResult WebAuthenticationResult { get; private set; }

        public ValueSet ContinuationData { get; private set; }
    }
}

namespace Windows.ApplicationModel.Core
{
    using Windows.ApplicationModel.Activation;

    /// <summary>
    /// The host's part: starts the app on the UI thread and hands it its launch and activations, as the
    /// phone does.
    /// </summary>
    public static partial class AppHost
    {
        /// <summary>Creates the app on the UI thread and launches it with the given arguments.</summary>
        public static Application Launch(Func<Application> createApp, string arguments)
        {
            Application app = null;
            Run(() =>
            {
                app = createApp();
                app.OnLaunched(new LaunchActivatedEventArgs(arguments));
            });
            return app;
        }

        /// <summary>Hands a running app an activation, such as the return from a picker.</summary>
        public static void Activate(IActivatedEventArgs args)
        {
            Run(() => Application.Current.OnActivated(args));
        }

        private static void Run(Action action)
        {
            CoreDispatcher.Main.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    if (!Application.Current.RaiseUnhandledException(ex))
                    {
                        throw;
                    }
                }
            }).AsTask().Wait();
        }
    }
}
