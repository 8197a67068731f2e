using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Telrotec.Tests
{
    internal static class TestAppData
    {
        /// <summary>
        /// Each test run keeps the app's data in a directory of its own.
        /// </summary>
        [ModuleInitializer]
        internal static void UseFreshDirectory()
        {
            Environment.SetEnvironmentVariable("TELROTEC_APPDATA", Path.Combine(Path.GetTempPath(), "telrotec-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// Waits until the condition holds, for at most the given time.
        /// </summary>
        internal static async Task<bool> WaitFor(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }
                await Task.Delay(50);
            }
            return true;
        }
    }
}
