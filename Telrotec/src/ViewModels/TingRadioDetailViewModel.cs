/*
 * Shows one radio's tings. On load it needs Radio already set by the navigating page, and goes
 * back if it is not. It then fetches the first page of tings through the shared RequestItems
 * helper. That helper also gets this radio's cached list and a callback that writes the list back
 * to the cache. Radio and the ting list are saved to page state as JSON and read back on reload.
 * Tapping a ting opens the player with every loaded ting as its playlist.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Calnotec.UI.Common;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Extensions;
using System.Collections.Generic;
using Windows.UI.Xaml.Navigation;

namespace Telrotec.ViewModels
{
    public class TingRadioDetailViewModel : ViewModelBase
    {
        private RadioInfo radio = null;
        public RadioInfo Radio
        {
            get { return radio; }
            set
            {
                radio = value;
                NotifyOfPropertyChange("Radio");
            }
        }


        /// <summary>
        /// Never assigned, so every detail request passes an empty auth string.
        /// </summary>
        private readonly string auth = string.Empty;
        public ObservableCollectionExt<TingInfo1> Tings { get; set; }

        public TingRadioDetailViewModel()
        {
            // Each request asks for PageCount items, 25 here.
            Tings = new ObservableCollectionExt<TingInfo1>() { PageCount = 25 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Without a radio there is no RadioId to request, so the page leaves before any fetch.
            if (radio == null)
            {
                NavigationService.GoBack();
                return;
            }

            RequestTing("Refresh");
        }

        public void RequestTing(string type)
        {
            RequestItems(Tings,type,
                () =>
                {
                    // Always fetches from offset 0, one page of 25 items.
                    return DataService.GetTingRadioDetail(auth, radio.RadioId, 0, Tings.PageCount);
                },
                (result) =>
                {
                    // The response also replaces Radio, refreshing the copy passed in by
                    // navigation.
                    Radio = result.Data.RadioInfo;
                },null,null,
                CacheManager.GetTingRadioDetail(radio.RadioId),
                (list) =>
                {
                    return CacheManager.SetTingRadioDetail(radio.RadioId, list);
                });
        }

        public void TingTapped(TingInfoBase ting)
        {
            NavigationService.Navigate<TingPlayerViewModel>((vm) =>
            {
                foreach (var item in Tings)
                {
                    // The player's playlist holds every ting loaded so far, in list order.
                    vm.Tings.Add(item.PlayInfo);
                }

                vm.PlayInfo = ting.PlayInfo;
            });
        }

        protected override void NavigationLoadState(object sender, LoadStateEventArgs e)
        {
            base.NavigationLoadState(sender, e);

            if (e.PageState != null)
            {
                if (e.PageState.ContainsKey("Radio"))
                {
                    Radio = JsonConvert.DeserializeObject<RadioInfo>(e.PageState["Radio"].ToString());
                }

                // Skipped when the list already has items, so restoring state does not duplicate a
                // list that is still loaded.
                if (Tings.Count==0&&e.PageState.ContainsKey("Tings"))
                {
                    var items = JsonConvert.DeserializeObject<IList<TingInfo1>>(e.PageState["Tings"].ToString());
                    foreach (var item in items)
                    {
                        Tings.Add(item);
                    }
                }
            }
        }
        protected override void NavigationSaveState(object sender, SaveStateEventArgs e)
        {
            base.NavigationSaveState(sender, e);
            // Both entries are stored as JSON strings, which NavigationLoadState deserializes back
            // into the same types.
            e.PageState["Tings"] = JsonConvert.SerializeObject(Tings);
            e.PageState["Radio"] = JsonConvert.SerializeObject(Radio);
        }
    }
}
