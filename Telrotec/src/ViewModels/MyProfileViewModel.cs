/*
 * Declares an empty view model for the profile page that adds nothing to ViewModelBase.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.ViewModels.Write;
using Telrotec.Utility;
using Telrotec.ViewModels.Common;

namespace Telrotec.ViewModels
{
    public class MyProfileViewModel: ViewModelBase
    {
    }
}
