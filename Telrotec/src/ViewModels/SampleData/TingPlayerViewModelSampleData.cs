/*
 * Subclass of the player view model that passes null for all six constructor arguments.
 */
namespace Telrotec.ViewModels.SampleData
{
    public class TingPlayerViewModelSampleData : TingPlayerViewModel
    {
        public TingPlayerViewModelSampleData() 
            : base(null, null, null, null, null, null)
        {
        }
    }
}
