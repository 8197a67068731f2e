/*
 * Declares a view model with no members beyond those of ViewModelBase.
 */
namespace Telrotec.ViewModels.Message
{
    public class MyFansViewModel : ViewModelBase
    {
    }
}
