/*
 * Sample subclass with an empty constructor, used as design-time data.
 */
namespace Telrotec.ViewModels.SampleData
{
    public class TingChannelDetailViewModelSampleData : TingChannelDetailViewModel
    {
        public TingChannelDetailViewModelSampleData()
        {

        }
    }
}
