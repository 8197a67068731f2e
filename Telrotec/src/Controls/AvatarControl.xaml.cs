/*
 * Turns a tap on the avatar into navigation to the profile of the UserInfo in the DataContext. It
 * passes Uname as NickName and Uid as UserId through the query that PageBase injects into the view
 * model. The tap is marked handled in every case, so it does not bubble to parent elements.
 */
using Caliburn.Micro;

using Telrotec.ViewModels.UserProfile;

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Telrotec.Controls
{
    public sealed partial class AvatarControl
    {
        private readonly INavigationService navigationService = IoC.Get<INavigationService>();

        public AvatarControl()
        {
            InitializeComponent();
        }
        
        private void Image_OnTapped(object sender, TappedRoutedEventArgs e)
        {
            var userInfo = DataContext as Domain.Models.UserInfo;
            if (userInfo != null)
            {
                navigationService.UriFor<UserProfileViewModel>()
                    .WithParam(vm => vm.NickName, userInfo.Uname)
                    .WithParam(vm => vm.UserId, userInfo.Uid)
                    .Navigate();
            }
            e.Handled = true;
        }
    }
}
