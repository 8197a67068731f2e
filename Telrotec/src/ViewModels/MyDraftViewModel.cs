/*
 * Shows the signed-in user's drafts as a paged list. The list refreshes when the view loads and
 * whenever a string message arrives through the event aggregator. RequestDraft gives RequestItems
 * a first-page query, a next-page query and the draft cache. Tapping a draft opens the editor with
 * its fields, and deleting one calls the service and drops the draft from the list on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Telrotec.ViewModels.Write;
using Telrotec.Utility;
using Telrotec.ViewModels.Common;
using Calnotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels
{
    public class MyDraftViewModel : ViewModelBase, IHandle<string>
    {
        private readonly IDraftService draftService;
        private readonly IEventAggregator eventAggregator;

        public ObservableCollectionExt<Draft> Drafts { get; set; }

        public MyDraftViewModel(IDraftService draftService, UserInfoManager userInfoManager, IEventAggregator eventAggregator)
        {
            this.draftService = draftService;
            this.eventAggregator = eventAggregator;

            Drafts = new ObservableCollectionExt<Draft>
            {
                PageCount = 20
            };

            // This subscription makes HandleAsync run on string messages until
            // NavigationOnNavigatedFrom unsubscribes.
            eventAggregator.Subscribe(this);
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);

            // Only back navigation ends the subscription. Going forward, for example into the
            // editor, keeps it, so a published message can still refresh the list.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.Back)
            {
                eventAggregator.Unsubscribe(this);
            }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestDraft("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        public void RequestDraft(string type)
        {
            // The first query always starts at offset 0. The second starts at Drafts.Count, so
            // with 20 drafts shown it asks for items 20 onward, 20 at a time, and ignores its
            // count argument.
            this.RequestItems(Drafts, type,
                () =>
                    draftService.GetList(UserInfoManager.User.Auth, 0, Drafts.PageCount),
                null,
                (count) =>
                    draftService.GetList(UserInfoManager.User.Auth, Drafts.Count, Drafts.PageCount),
                null,
                CacheManager.GetMyDraft(),
                CacheManager.SetMyDraft);
        }

        public void DraftTapped(Draft draft)
        {
            NavigationService.UriFor<WriteEditViewModel>()
                  .WithParam(vm => vm.Title, draft.Title)
                  .WithParam(vm => vm.DraftId, draft.DraftId)
                  .WithParam(vm => vm.PostFrom, draft.PostFrom)
                  .WithParam(vm => vm.FromId, draft.FromId)
                  .WithParam(vm => vm.Content, draft.Content)
                  .Navigate();
        }

        public async void DeleteDraft(Draft draft)
        {
            ShowIndicator("正在删除");
            var result = await draftService.Delete(UserInfoManager.User.Auth, draft.DraftId);
            // The draft leaves Drafts only when the call succeeded and Result is 1. Otherwise a
            // message is shown and the list stays unchanged.
            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    ToastManager.Show(result.Content.Data.Msg);
                    Drafts.Remove(draft);
                }
                else
                {
                    ToastManager.Show(result.Content.Message);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            // All three branches reach this line, so the indicator is hidden whatever the outcome.
            HideIndicator();
        }

        /// <summary>
        /// Any string message triggers a full refresh, and its text is ignored.
        /// </summary>
        public async System.Threading.Tasks.Task HandleAsync(string message, System.Threading.CancellationToken cancellationToken)
        {
            RequestDraft("Refresh");
        }
    }
}
