using Caliburn.Micro;

namespace Telrotec.Demo.ViewModels
{
    /// <summary>
    /// The demo page's view model; the page shows one picture and needs nothing else.
    /// </summary>
    public class BlankPage1ViewModel : PropertyChangedBase
    {
    }
}
