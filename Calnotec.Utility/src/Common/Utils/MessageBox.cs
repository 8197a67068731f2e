/*
 * Wraps MessageDialog in an awaitable call that reports, as a MessageBoxResult, which of one or
 * two buttons was chosen.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Popups;

namespace Calnotec.Common.Utils
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    public static class MessageBox
    {
        /// <summary>
        /// Asks through the system dialog; ok is the default command, cancel answers the back key.
        /// </summary>
        public static async Task<MessageBoxResult> ShowAsync(string message, string title, MessageBoxButton button, string ok, string cancel)
        {
            var dialog = new MessageDialog(message, title);
            // Each command's Id holds its enum value, so the chosen command maps straight back to
            // a result.
            dialog.Commands.Add(new UICommand(ok, null, MessageBoxResult.OK));
            if (button == MessageBoxButton.OKCancel)
            {
                dialog.Commands.Add(new UICommand(cancel, null, MessageBoxResult.Cancel));
                // Index 1 is the cancel command just added, so the back key answers Cancel.
                dialog.CancelCommandIndex = 1;
            }
            var command = await dialog.ShowAsync();
            // A null command gives None.
            return command == null ? MessageBoxResult.None : (MessageBoxResult)command.Id;
        }
    }
}
