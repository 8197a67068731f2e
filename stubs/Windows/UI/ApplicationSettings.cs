// Stand-in of the Windows Runtime (not on these machines): settings commands.
using Windows.UI.Popups;

namespace Windows.UI.ApplicationSettings
{
    public sealed partial class SettingsCommand : IUICommand
    {
        public SettingsCommand(object settingsCommandId, string label, UICommandInvokedHandler handler)
        {
            Id = settingsCommandId;
            Label = label;
            Invoked = handler;
        }

        public string Label { get; set; }

        public object Id { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }
    }
}
