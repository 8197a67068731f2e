// Stand-in of the phone's host part: starts the stand-in of the app's servers (stubs/ApiServer), then
// creates the app on the UI thread and launches it as the phone does, and keeps running until the app
// exits (or Ctrl+C). Arguments: the launch arguments of the app, if any.
using System;
using System.Threading;
using Windows.ApplicationModel.Core;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            ApiServer.ApiServerHost.Start();
            var app = AppHost.Launch(() => new Telrotec.App(), string.Join(" ", args));
            while (!app.HasExited)
            {
                Thread.Sleep(200);
            }
        }
    }
}
