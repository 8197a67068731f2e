/*
 * Subclass of the radio detail view model that adds no behaviour.
 */
namespace Telrotec.ViewModels.SampleData
{
    public class TingRadioDetailViewModelSampleData: TingRadioDetailViewModel
    {
        public TingRadioDetailViewModelSampleData()
        {
        }
    }
}
