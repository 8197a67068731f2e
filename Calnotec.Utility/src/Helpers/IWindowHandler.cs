/*
 * Gives window content access to the manager that closes it, plus an OnClose hook.
 */
namespace Calnotec.Utility.Helpers
{
    public interface IWindowHandler
    {
        IWindowManager WindowManager { get; set; }

        void OnClose();
    }
}
