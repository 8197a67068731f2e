// Stand-in of Caliburn.Micro 2's WinRT platform part, which no registry serves: view-model-first
// navigation (UriFor<T>().WithParam(...).Navigate()).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Caliburn.Micro
{
    public static class NavigationExtensions
    {
        public static NavigateHelper<TViewModel> UriFor<TViewModel>(this INavigationService navigationService)
        {
            return new NavigateHelper<TViewModel>(navigationService);
        }

        public static void NavigateToViewModel<TViewModel>(this INavigationService navigationService, object parameter = null)
        {
            navigationService.NavigateToViewModel(typeof(TViewModel), parameter);
        }
    }

    /// <summary>
    /// Collects the view model's property values and navigates to its view with the parameter
    /// "caliburn://Full.ViewModel.Name?Property=value&amp;..." (values Uri-escaped, invariant culture).
    /// </summary>
    public class NavigateHelper<TViewModel>
    {
        private readonly List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();

        private readonly INavigationService navigationService;

        internal NavigateHelper(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        /// <summary>A null value is left out; a property named again takes the later value.</summary>
        public NavigateHelper<TViewModel> WithParam<TValue>(Expression<Func<TViewModel, TValue>> property, TValue value)
        {
            var name = property.GetMemberInfo().Name;
            values.RemoveAll(pair => pair.Key == name);
            if (value != null)
            {
                var formattable = (object)value as IFormattable;
                values.Add(new KeyValuePair<string, string>(name, formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString()));
            }
            return this;
        }

        private string BuildUri()
        {
            var query = string.Join("&", values.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value)));
            return "caliburn://" + typeof(TViewModel).FullName + (query.Length > 0 ? "?" + query : string.Empty);
        }

        public void Navigate()
        {
            if (navigationService == null)
            {
                throw new InvalidOperationException("No navigation service to navigate with.");
            }
            navigationService.NavigateToViewModel(typeof(TViewModel), BuildUri());
        }
    }
}
