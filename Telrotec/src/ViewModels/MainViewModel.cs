/*
 * Drives the main page: two groups of three paged lists, one fed by DataService and one by the
 * injected read service, each passed to the inherited RequestItems helper with a first-page
 * loader, a next-page loader and a cache getter and setter. Each selected-index setter starts a
 * tab's first load only while that list is still empty, and loading the view starts the first Ting
 * list. Tapping an item navigates to a detail or player view with parameters taken from the item.
 * The page also re-notifies its playing state from the background player and intercepts the
 * hardware Back key so that exiting needs a second press.
 */
using System;
using System.Linq;
using Windows.ApplicationModel;
using Windows.Media.Playback;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Read;
using Telrotec.Domain.Service;
using Telrotec.ViewModels.Reading;
using Calnotec.UI.Common;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using Windows.Phone.UI.Input;
using Calnotec.UI.Utility;
using Windows.Foundation.Metadata;

namespace Telrotec.ViewModels
{
    public class MainViewModel : ViewModelBase , IResumeContinuable
    {
        #region Initialize

        public ObservableCollectionExt<TingInfo1> TingRecommends { get; set; }
        public ObservableCollectionExt<RadioInfo> TingRadios { get; set; }
        public ObservableCollectionExt<ChannelInfo> TingChannels { get; set; }

        public ObservableCollectionExt<ReadItem> ReadRecommends { get; set; }
        public ObservableCollectionExt<ReadAlbum> ReadAlbums { get; set; }
        public ObservableCollectionExt<ReadCategory> ReadCategories { get; set; }

        private readonly IReadService readService;
        private readonly string auth = string.Empty;

        public MainViewModel(IReadService readService,RateReminder rateReminder)
        {
            this.readService = readService;

            // PageCount is the batch size each loader requests: 25 items for most lists, 6 for
            // albums.
            TingRecommends = new ObservableCollectionExt<TingInfo1> { PageCount = 25 };
            TingRadios = new ObservableCollectionExt<RadioInfo> { PageCount = 25 };
            TingChannels = new ObservableCollectionExt<ChannelInfo> { PageCount = 25 };

            ReadRecommends = new ObservableCollectionExt<ReadItem> { PageCount = 25 };
            ReadAlbums = new ObservableCollectionExt<ReadAlbum> { PageCount = 6 };
            ReadCategories = new ObservableCollectionExt<ReadCategory> { PageCount = 25 };
            // The rating reminder is skipped in the XAML designer, so design-time rendering does
            // not trigger it.
            if (!DesignMode.DesignModeEnabled)
            {
                rateReminder.Remind();
            }
        }
        
        /// <summary>
        /// Only the first Ting tab loads eagerly; the other tabs load when their index setter first
        /// selects them.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestTingRecommend("Refresh");

            BackgroundMediaPlayer.Current.CurrentStateChanged += Current_CurrentStateChanged;
        }

        #endregion

        #region Play

        /// <summary>
        /// Fires on any state change of the background player and only re-notifies IsPlaying, so
        /// bindings re-read the live state.
        /// </summary>
        void Current_CurrentStateChanged(MediaPlayer sender, object args)
        {
            NotifyOfPropertyChange(() => IsPlaying);
        }

        /// <summary>
        /// Has no backing field: it reads BackgroundMediaPlayer on every get, so it stays current
        /// only through the change notifications above.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing;
                 
            }
        }

        #endregion

        #region Ting

        private int tingSelectedIndex;
        public int TingSelectedIndex
        {
            get { return tingSelectedIndex; }
            set
            {
                tingSelectedIndex = value;
                NotifyOfPropertyChange(() => TingSelectedIndex);

                // Indexes 0, 1 and 2 map to recommends, radios and channels, and a request is sent
                // only while that list is empty, so returning to a filled tab keeps its items; any
                // other index does nothing.
                switch (value)
                {
                    case 0:
                        if (TingRecommends.Count == 0)
                            RequestTingRecommend("Refresh");
                        break;
                    case 1:
                        if (TingRadios.Count == 0)
                            RequestTingRadio("Refresh");
                        break;
                    case 2:
                        if (TingChannels.Count == 0)
                            RequestTingChannel("Refresh");
                        break;
                }
            }
        }

        public void RequestTingRecommend(string type)
        {
            // The cache getter is called now and its value passed, while the setter goes as a
            // method group for RequestItems to call; the next-page loader called with count 25
            // requests GetTingRecommend(25, 25).
            RequestItems(
                TingRecommends,
                type,
                () => DataService.GetTingRecommend(0, TingRecommends.PageCount),
                null,
                count => DataService.GetTingRecommend(count, TingRecommends.PageCount),
                null,
                CacheManager.GetMainTingRecommend(),
                CacheManager.SetMainTingRecommend
                );
        }

        public void RequestTingRadio(string type)
        {
            RequestItems(
                TingRadios,
                type,
                () => DataService.GetTingRadio(auth, 0, TingRecommends.PageCount),
                null,
                count => DataService.GetTingRadio(auth, count, TingRecommends.PageCount),
                null,
                CacheManager.GetMainTingRadio(),
                CacheManager.SetMainTingRadio);
        }

        public void RequestTingChannel(string type)
        {
            // Channels are not paged: both loaders make the same GetTingChannels call and ignore
            // the count.
            RequestItems(
                TingChannels,
                type,
                () => DataService.GetTingChannels(),
                null,
                count => DataService.GetTingChannels(),
                null,
                CacheManager.GetMainTingChannel(),
                CacheManager.SetMainTingChannel);
        }


        #endregion

        #region Read

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange(() => SelectedIndex);

                // In this outer selection only index 1 starts a load, of the read recommends, and
                // only while that list is empty.
                switch (value)
                {
                    case 1:
                        if (ReadRecommends.Count == 0)
                            RequestReadRecommend("Refresh");
                        break;
                }
            }
        }

        public void TingRecommendTapped(TingInfoBase ting)
        {
            // Each loaded recommend's PlayInfo is copied into the player's Tings list before
            // PlayInfo is set to the tapped item's.
            NavigationService.Navigate<TingPlayerViewModel>(vm =>
            {
                foreach (var item in TingRecommends)
                {
                    vm.Tings.Add(item.PlayInfo);
                }

                vm.PlayInfo = ting.PlayInfo;
            });
        }

        public void TingRadioTapped(RadioInfo radio)
        {
            NavigationService.Navigate<TingRadioDetailViewModel>(vm =>
            {
                vm.Radio = radio;
            });
        }

        public void TingChannelTapped(ChannelInfo channel)
        {
            NavigationService.UriFor<TingChannelDetailViewModel>()
                .WithParam(vm => vm.Type, channel.Type)
                .WithParam(vm => vm.Title, channel.Name)
                .Navigate();
        }

        private int readSelectedIndex;
        public int ReadSelectedIndex
        {
            get { return readSelectedIndex; }
            set
            {
                readSelectedIndex = value;
                NotifyOfPropertyChange(() => ReadSelectedIndex);

                // Same pattern as the Ting tabs: indexes 0, 1 and 2 load recommends, albums and
                // categories, each only while its list is empty.
                switch (value)
                {
                    case 0:
                        if (ReadRecommends.Count == 0)
                            RequestReadRecommend("Refresh");
                        break;
                    case 1:
                        if (ReadAlbums.Count == 0)
                            RequestReadAlbum("Refresh");
                        break;
                    case 2:
                        if (ReadCategories.Count == 0)
                            RequestReadCategories("Refresh");
                        break;
                }
            }
        }

        public void RequestReadRecommend(string type)
        {
            // The next-page loader ignores its count argument and uses the list's current Count as
            // the offset, so with 25 items loaded it requests GetRecommend(25, 25).
            RequestItems(
                ReadRecommends,
                type,
                () => readService.GetRecommend(0, ReadRecommends.PageCount),
                null,
                count => readService.GetRecommend(ReadRecommends.Count, ReadRecommends.PageCount),
                null,
                CacheManager.GetReadRecommend(),
                CacheManager.SetReadRecommend);
        }

        public void RequestReadCategories(string type)
        {
            // Categories come from one call with no offset; null is passed where the other lists
            // give a next-page loader.
            RequestItems(
                ReadCategories,
                type,
                () => readService.GetReadCategory(),
                null,
                null,
                null,
                CacheManager.GetReadCategory(),
                CacheManager.SetReadCategory);

        }


        public void RequestReadAlbum(string type)
        {
            // Albums page six at a time from the current Count, so after 6 albums the next call is
            // GetReadAlbum(6, 6).
            RequestItems(
                ReadAlbums,
                type,
                () => readService.GetReadAlbum(0, ReadAlbums.PageCount),
                null,
                count => readService.GetReadAlbum(ReadAlbums.Count, ReadAlbums.PageCount),
                null,
                CacheManager.GetReadAlbum(),
                CacheManager.SetReadAlbum);
        }

        public void ReadRecommendTapped(ReadItem readItem)
        {
            // Title is added only when non-empty; otherwise the article view receives just
            // ContentId.
            var uri = NavigationService.UriFor<ArticleDetailViewModel>()
                .WithParam(vm => vm.ContentId, readItem.ContentId);
            if(!string.IsNullOrEmpty(readItem.Title))
                uri = uri.WithParam(vm => vm.Title, readItem.Title);
            uri.Navigate();
        }

        public void ReadAlbumTapped(ReadAlbum readAlbum)
        {
            NavigationService.UriFor<ReadAlbumDetailViewModel>()
                .WithParam(vm => vm.Title, readAlbum.Title)
                .WithParam(vm => vm.AlbumId, readAlbum.AlbumId)
                .Navigate();
        }

        public void ReadCategoriesTapped(ReadCategory readItem)
        {
            NavigationService.UriFor<ReadCategoryDetailViewModel>()
                .WithParam(vm => vm.Title, readItem.Name)
                .WithParam(vm => vm.Type, readItem.Type)
                .Navigate();
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Set by the first Back press and cleared by the reset action handed to the exit toast;
        /// while it is set, the next Back press can exit.
        /// </summary>
        private bool isReadyToExit = false;
        /// <summary>
        /// The Back handler is attached only while this page is navigated to and is detached again
        /// in NavigationOnNavigatedFrom.
        /// </summary>
        protected override void NavigationOnNavigatedTo(object sender, NavigationEventArgs navigationEventArgs)
        {
            NavigationService.BackPressed += NavigationService_BackPressed;
            
        }

        protected override void NavigationOnNavigatedFrom(object sender, NavigationEventArgs navigationEventArgs)
        {
            NavigationService.BackPressed -= NavigationService_BackPressed;
        }

        /// <summary>
        /// A first press marks the page ready, shows the exit confirmation and swallows the event.
        /// A press while ready exits only when there is no back stack, first shutting down
        /// background audio if the setting asks for it; when CanGoBack is true the event is left
        /// unhandled, so normal back navigation goes ahead.
        /// </summary>
        void NavigationService_BackPressed(object sender, BackPressedEventArgs e)
        {
            if (!isReadyToExit)
            {
                isReadyToExit = true;
                Action resetAction = () => { isReadyToExit = false; };
                ToastManager.ShowExitConfirm(resetAction, GlobalSettingManager.IsNightMode);
                e.Handled = true;
            }
            else if (!NavigationService.CanGoBack)
            {
                e.Handled = true;
                if (GlobalSettingManager.IsPlayerCloseOnExist)
                    BackgroundMediaPlayer.Shutdown();
                Application.Current.Exit();
            }
        }

        /// <summary>
        /// Removing before adding leaves exactly one subscription, whether or not the handler was
        /// still attached.
        /// </summary>
        public void OnResume()
        {
            NavigationService.BackPressed -= NavigationService_BackPressed;
            NavigationService.BackPressed += NavigationService_BackPressed;
        }

        #endregion
    }
}
