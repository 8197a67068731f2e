/*
 * Exposes a single Close operation, so callers can dismiss a window without knowing how it is
 * shown.
 */
namespace Calnotec.Utility.Helpers
{
    public interface IWindowManager
    {
        void Close();
    }
}
