/*
 * Runs a keyword search over three result kinds (users, tings and stories), each held in its own
 * paged collection of 20 items, with a total count reported for each. Search fixes the current
 * Text as the query, resets all totals and lists, and loads only the tab at SelectedIndex.
 * Switching tabs later loads that tab's first page only if it is still empty, and paging always
 * reuses the query fixed by the last Search. TingClick hands every loaded ting to the player page.
 */
using Calnotec.UI.Extensions;
using System;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels
{
    public class SearchViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;

        public SearchViewModel(ICommonService commonService)
        {
            this.commonService = commonService;
            // PageCount 20 is the page size passed to each search call and the offset step for
            // loading more.
            Users = new ObservableCollectionExt<UserInfo>() { PageCount = 20 };
            Tings = new ObservableCollectionExt<Fragment>() { PageCount = 20 };
            Storys = new ObservableCollectionExt<Fragment>() { PageCount = 20 };
        }

        public ObservableCollectionExt<UserInfo> Users { get; set; }
        public ObservableCollectionExt<Fragment> Tings { get; set; }
        public ObservableCollectionExt<Fragment> Storys { get; set; }

        private string text = string.Empty;

        /// <summary>
        /// Bound to the input box; changing it does not affect results until Search copies it into
        /// searchText.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }
        
        private int userTotal;
        private int tingTotal;
        private int storyTotal;
        private int selectedIndex;
        /// <summary>
        /// The query last submitted by Search; every page request uses this, not Text, so paging
        /// stays consistent while the user edits.
        /// </summary>
        private string searchText;
        public int UserTotal
        {
            get { return userTotal; }
            set
            {
                userTotal = value;
                NotifyOfPropertyChange(() => UserTotal);
            }
        }

        public int TingTotal
        {
            get { return tingTotal; }
            set
            {
                tingTotal = value;
                NotifyOfPropertyChange(() => TingTotal);
            }
        }

        public int StoryTotal
        {
            get { return storyTotal; }
            set
            {
                storyTotal = value;
                NotifyOfPropertyChange(() => StoryTotal);
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange(() => SelectedIndex);

                // Before any search has run there is no query, so switching tabs only updates the
                // index.
                if (string.IsNullOrEmpty(searchText))
                    return;

                switch (selectedIndex)
                {
                    case 0:
                        // Loads lazily: a tab already filled since the last Search is left as is.
                        // Indexes other than 0–2 load nothing.
                        if (Users.Count == 0)
                            RequestUser("Refresh");
                        break;
                    case 1:
                        if (Tings.Count == 0)
                            RequestTing("Refresh");
                        break;
                    case 2:
                        if (Storys.Count == 0)
                            RequestStorys("Refresh");
                        break;
                }
            }
        }


        public void Search()
        {
            // Totals and lists are reset before requesting, so results from a previous query never
            // mix with new ones.
            searchText = text;
            UserTotal = 0;
            TingTotal = 0;
            StoryTotal = 0;

            Users.Clear();
            Tings.Clear();
            Storys.Clear();
            switch (selectedIndex)
            {
                case 0:
                    RequestUser("Refresh");
                    break;
                case 1:
                    RequestTing("Refresh");
                    break;
                case 2:
                    RequestStorys("Refresh");
                    break;
            }
        }

        /// <summary>
        /// The first delegate fetches the first page from offset 0, the second records the server
        /// total, and the third fetches the next page. The count argument is ignored because the
        /// offset comes from Users.Count; after one full page, the next call starts at 20.
        /// </summary>
        public void RequestUser(string type)
        {
            RequestItems(Users, type, async () =>
            {
                return await commonService.SearchUser(searchText, 0, Users.PageCount);
            }, result =>
            {
                UserTotal = result.Data.Total;
            }, async (count) =>
            {
                return await commonService.SearchUser(searchText, Users.Count, Users.PageCount);
            });
        }

        /// <summary>
        /// Same pattern as RequestUser, applied to ting results and TingTotal.
        /// </summary>
        public void RequestTing(string type)
        {
            RequestItems(Tings, type, async () =>
            {
                return await commonService.SearchTing(searchText, 0, Tings.PageCount);
            }, result =>
            {
                TingTotal = result.Data.Total;
            }, async (count) =>
            {
                return await commonService.SearchTing(searchText, Tings.Count, Tings.PageCount);
            });
        }

        /// <summary>
        /// Same pattern as RequestUser, applied to story results and StoryTotal.
        /// </summary>
        public void RequestStorys(string type)
        {
            RequestItems(Storys, type, async () =>
            {
                return await commonService.SearchStory(searchText, 0, Storys.PageCount);
            }, result =>
            {
                StoryTotal = result.Data.Total;
            }, async (count) =>
            {
                return await commonService.SearchStory(searchText, Storys.Count, Storys.PageCount);
            });
        }

        public void TingClick(Fragment fragment)
        {
            // Every loaded ting's PlayInfo is copied into the player's list so it can move between
            // them, and the clicked item becomes the current one.
            NavigationService.Navigate<TingPlayerViewModel>(vm =>
            {
                foreach (var ting in Tings)
                {
                    vm.Tings.Add(ting.PlayInfo);
                }
                vm.PlayInfo = fragment.PlayInfo;
            });
        }
    }
}
