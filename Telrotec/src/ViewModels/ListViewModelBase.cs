/*
 * Subclass of ViewModelBase that adds no members; its constructor does nothing beyond calling the
 * base constructor.
 */
using Caliburn.Micro;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Group;
using Calnotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels
{
    public class ListViewModelBase : ViewModelBase
    {
        public ListViewModelBase()
        {
        }
    }
}
