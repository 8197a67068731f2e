// Stand-in of the Windows Runtime (not on these machines): background tasks as the phone runs them.
using System;

namespace Windows.ApplicationModel.Background
{
    public enum BackgroundTaskCancellationReason { Abort, Terminating, LoggingOff, ServicingUpdate, IdleTask, Uninstall, ConditionLoss, SystemPolicy }

    public interface IBackgroundTask
    {
        void Run(IBackgroundTaskInstance taskInstance);
    }

    public delegate void BackgroundTaskCanceledEventHandler(IBackgroundTaskInstance sender, BackgroundTaskCancellationReason reason);

    public delegate void BackgroundTaskCompletedEventHandler(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args);

    public interface IBackgroundTaskInstance
    {
        event BackgroundTaskCanceledEventHandler Canceled;

        BackgroundTaskRegistration Task { get; }

        BackgroundTaskDeferral GetDeferral();
    }

    public sealed partial class BackgroundTaskCompletedEventArgs
    {
    }

    public sealed partial class BackgroundTaskRegistration
    {
        public event BackgroundTaskCompletedEventHandler Completed;
    }

    public sealed partial class BackgroundTaskDeferral
    {
        public bool IsComplete { get; private set; }

        public void Complete()
        {
            // This only sets the flag; on the phone, completing the deferral tells the system that
            // the task's asynchronous work is done.
            IsComplete = true;
        }
    }

    /// <summary>One run of a task: the host cancels it to end it.</summary>
    internal sealed class BackgroundTaskInstance : IBackgroundTaskInstance
    {
        public BackgroundTaskInstance()
        {
            Task = new BackgroundTaskRegistration();
        }

        public event BackgroundTaskCanceledEventHandler Canceled;

        public BackgroundTaskRegistration Task { get; private set; }

        public BackgroundTaskDeferral GetDeferral()
        {
            return new BackgroundTaskDeferral();
        }

        internal void Cancel(BackgroundTaskCancellationReason reason)
        {
            var handler = Canceled;
            if (handler != null)
            {
                handler(this, reason);
            }
        }
    }
}

namespace Windows.Security.ExchangeActiveSyncProvisioning
{
    public partial class EasClientDeviceInformation
    {
        /// <summary>This host stands in for a phone.</summary>
        public string OperatingSystem
        {
            get { return "WindowsPhone"; }
        }
    }
}
