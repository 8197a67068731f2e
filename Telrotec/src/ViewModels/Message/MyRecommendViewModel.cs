/*
 * Declares an empty view model that adds nothing to ViewModelBase.
 */
namespace Telrotec.ViewModels.Message
{
    public class MyRecommendViewModel : ViewModelBase
    {
    }
}
