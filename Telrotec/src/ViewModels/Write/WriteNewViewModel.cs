using Caliburn.Micro;
using Telrotec.Domain.Interface;

namespace Telrotec.ViewModels.Write
{
    /// <summary>
    /// A new piece for a writing category; it has no draft until it is first saved.
    /// </summary>
    public class WriteNewViewModel : WriteEditViewModel
    {
        public WriteNewViewModel(IWriteService writeService, IDraftService draftService, IEventAggregator eventAggregator)
            : base(writeService, draftService, eventAggregator)
        {
        }
    }
}
