// Stand-in of the Windows Runtime (not on these machines): the launcher records each URI and writes it to
// the console in place of opening another app.
using System;
using System.Collections.Generic;
using Windows.Foundation;

namespace Windows.System
{
    public static partial class Launcher
    {
        private static readonly List<Uri> launched = new List<Uri>();

        /// <summary>Every URI launched so far, in order.</summary>
        public static IReadOnlyList<Uri> Launched
        {
            get { return launched; }
        }

        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri)
        {
            lock (launched)
            {
                launched.Add(uri);
            }
            Console.WriteLine("[launcher] " + uri);
            return AsyncInfoFactory.From(true);
        }
    }
}
