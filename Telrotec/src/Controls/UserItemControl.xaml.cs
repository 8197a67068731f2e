/*
 * A user item control whose code-behind only loads its XAML.
 */
using Windows.UI.Xaml.Controls;
using Telrotec.Domain.Models;

namespace Telrotec.Controls
{
    public sealed partial class UserItemControl
    {
        public UserItemControl()
        {
            this.InitializeComponent();
        }
    }
}
