/*
 * Contracts a page's view model can implement to receive continuation results, plus a router that
 * hands a continuation activation to the contract matching its kind.
 */
using Windows.ApplicationModel.Activation;

namespace Calnotec.UI.Common
{
    public interface IFileOpenPickerContinuable
    {
        void ContinueFileOpenPicker(FileOpenPickerContinuationEventArgs args);
    }

    public interface IWebAuthenticationContinuable
    {
        void ContinueWebAuthentication(WebAuthenticationBrokerContinuationEventArgs args);
    }

    public interface IResumeContinuable
    {
        void OnResume();
    }

    public interface ISuspendHandler
    {
        void OnSuspend();
    }

    /// <summary>
    /// Hands the result of a picker or sign-in that suspended the app to the object waiting for it.
    /// </summary>
    public class ContinuationManager
    {
        /// <summary>
        /// BootstrapApplication passes the current page's DataContext or null as rootObject. If
        /// rootObject lacks the matching interface, the null-conditional call does nothing. Kinds
        /// other than the two cases are ignored.
        /// </summary>
        public void Continue(IContinuationActivatedEventArgs args, object rootObject)
        {
            switch (args.Kind)
            {
                case ActivationKind.PickFileContinuation:
                    (rootObject as IFileOpenPickerContinuable)?.ContinueFileOpenPicker((FileOpenPickerContinuationEventArgs)args);
                    break;
                case ActivationKind.WebAuthenticationBrokerContinuation:
                    (rootObject as IWebAuthenticationContinuable)?.ContinueWebAuthentication((WebAuthenticationBrokerContinuationEventArgs)args);
                    break;
            }
        }
    }
}
