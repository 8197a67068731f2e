// Stand-in of the Windows Runtime (not on these machines): the system message dialog. It writes one line
// to the console and answers with its default command, unless a test has set the next answer.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Popups
{
    public delegate void UICommandInvokedHandler(IUICommand command);

    public interface IUICommand
    {
        string Label { get; set; }

        object Id { get; set; }

        UICommandInvokedHandler Invoked { get; set; }
    }

    public partial class UICommand : IUICommand
    {
        public UICommand(string label, UICommandInvokedHandler action, object commandId)
        {
            Label = label;
            Invoked = action;
            Id = commandId;
        }

        public string Label { get; set; }

        public object Id { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }
    }

    public partial class MessageDialog
    {
        private readonly string content;

        private readonly string title;

        public MessageDialog(string content, string title)
        {
            this.content = content;
            this.title = title;
            Commands = new List<IUICommand>();
        }

        /// <summary>The label of the command the next dialog answers with, once; set by a test.</summary>
        public static string NextAnswer { get; set; }

        public IList<IUICommand> Commands { get; private set; }

        public uint DefaultCommandIndex { get; set; }

        public uint CancelCommandIndex { get; set; }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            var answer = Commands.FirstOrDefault(c => c.Label == NextAnswer) ?? Commands.ElementAtOrDefault((int)DefaultCommandIndex);
            NextAnswer = null;
            Console.WriteLine("[dialog] {0}: {1} [{2}] -> {3}", title, content, string.Join("/", Commands.Select(c => c.Label)), answer == null ? "" : answer.Label);
            if (answer != null && answer.Invoked != null)
            {
                answer.Invoked(answer);
            }
            return AsyncInfoFactory.From(answer);
        }
    }
}
