/*
 * Base view model that supplies shared services, a status-bar progress indicator and paged list
 * loading into an ObservableCollectionExt. The public RequestItems overloads turn a type string
 * into a ListActionType and send Load to a LoadItems method, which appends the next page, and
 * Refresh to a RefreshItems method, which can first fill an empty list from cache and then
 * replaces its contents. The collection's IsRefreshing, IsLoading and HasMore flags are the shared
 * state: they stop overlapping requests and stop loading once no pages remain. One family works
 * out HasMore from the server's Total. The other asks a caller predicate and only touches the list
 * when Result equals 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Common.Attributes;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Windows.Networking.Connectivity;
using Windows.UI.ViewManagement;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using Telrotec.Helpers;
using Windows.ApplicationModel;

namespace Telrotec.ViewModels
{
    /// <summary>
    /// 确保所有ViewModel都派生自该类
    /// 否则会导致与导航相关的异常
    /// </summary>
    public class ViewModelBase : global::Telrotec.Common.ViewModelBase
    {
        /// <summary>
        /// 数据服务
        /// </summary>
        protected readonly IDataService DataService;
        /// <summary>
        /// 导航服务
        /// </summary>
        protected readonly INavigationService NavigationService;
        /// <summary>
        /// 用户信息管理器
        /// </summary>
        protected readonly UserInfoManager UserInfoManager;
        /// <summary>
        /// 初始化一个ViewModelBase实例
        /// </summary>
        public ViewModelBase()
        {
            // Services are resolved only outside the designer, so at design time these fields stay
            // null and members that use them should only run at runtime.
            if (!DesignMode.DesignModeEnabled)
            {
                DataService = IoC.Get<IDataService>();
                NavigationService = IoC.Get<INavigationService>();
                UserInfoManager = IoC.Get<UserInfoManager>();
            }
        }

        /// <summary>
        /// Write-only property that sets the text of the status bar of the current view's progress
        /// indicator.
        /// </summary>
        public string ProgressIndicatorText
        {
            set { StatusBar.GetForCurrentView().ProgressIndicator.Text = value; }
        }
        /// <summary>
        /// 显示状态栏提示框，并指定提示字符串
        /// </summary>
        /// <param name="text">左侧圆点下方的文字</param>
        public async void ShowIndicator(string text)
        {
            // The text is set before ShowAsync so the indicator appears with the new message
            // instead of the old one.
            ProgressIndicatorText = text;
            await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
        }
        /// <summary>
        /// 隐藏状态栏提示框
        /// </summary>
        public async void HideIndicator()
        {
            // Only hides the indicator; the last text stays and is replaced by the next
            // ShowIndicator call.
            await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
        }

        /// <summary>
        /// 加载列表数据
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="items">列表</param>
        /// <param name="type">操作类型(如果为Load,返回结果为列表数据)</param>
        /// <param name="refreshRequest">如何请求数据</param>
        /// <param name="refreshResultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="loadRequest">如何请求数据</param>
        /// <param name="loadResultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="loadCache">从缓存获取列表数据(如果null则跳过该步骤)</param>
        /// <param name="saveCache">仅在利用刷新的时候保存数据(如果null则跳过该步骤)</param>
        protected async void RequestItems<T>(ObservableCollectionExt<T> items, string type,
            Func<Task<RequestResult<ApiResult<ListResult<T>>>>> refreshRequest,
            Action<ApiResult<ListResult<T>>> refreshResultAction,
            Func<int, Task<RequestResult<ApiResult<ListResult<T>>>>> loadRequest,
            Action<ApiResult<ListResult<T>>> loadResultAction = null,
            Task<List<T>> loadCache = null,
            Func<List<T>, Task> saveCache = null)
        {
            ListActionType actionType;
            // This TryParse overload is case-sensitive, so type must match a member name exactly,
            // such as "Load" or "Refresh". A numeric string such as "5" also parses, and a value
            // with no case below falls to default and does nothing.
            if (Enum.TryParse(type, out actionType))
            {
                switch (actionType)
                {
                    case ListActionType.Load:
                        // The current item count is the paging offset, so with 20 items shown
                        // loadRequest(20) is called. The request task is created here, before
                        // LoadItems checks its guards, so loadRequest still runs when the load is
                        // then skipped.
                        await LoadItems(loadRequest(items.Count), loadResultAction, items);
                        break;
                    case ListActionType.Refresh:
                        // The cache is read only when the list is empty, so something is on screen
                        // before the network answers. A successful refresh clears these cached
                        // items and puts the server data in their place.
                        if (items.Count == 0 && loadCache != null)
                        {
                            var result = await loadCache;
                            if (result != null)
                            {
                                foreach (var item in result)
                                {
                                    items.Add(item);
                                }
                            }
                        }
                        // refreshRequest is invoked before RefreshItems checks IsRefreshing, so a
                        // refresh that is already running does not stop a second request from
                        // being issued.
                        await RefreshItems(refreshRequest(), refreshResultAction, saveCache, items);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Reached for any string that is not a ListActionType name or a number. Because
                // the method is async void, the exception goes to the synchronization context
                // rather than to the caller.
                throw new NotImplementedException("类型参数传递错误，只支持load和refresh");
            }
        }
        /// <summary>
        /// 刷新列表数据
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="request">如何请求数据</param>
        /// <param name="resultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="cacheAction">保存数据结果(如果null则跳过该步骤)</param>
        /// <param name="items">列表</param>
        protected async Task RefreshItems<T>(Task<RequestResult<ApiResult<ListResult<T>>>> request,
            Action<ApiResult<ListResult<T>>> resultAction,
            Func<List<T>, Task> cacheAction,
            ObservableCollectionExt<T> items)
        {
            // Returns at once while a refresh is running, and the flag is cleared at the end of
            // this method. LoadItems also checks this flag, so no page is appended while the list
            // is being replaced.
            if (items.IsRefreshing)
                return;
            items.IsRefreshing = true;
            var result = await request;
            if (result.IsSuccess)
            {
                if (resultAction != null)
                    resultAction(result.Content);
                // Clearing before adding replaces the whole list, including any items seeded from
                // cache by RequestItems.
                items.Clear();
                foreach (var item in result.Content.Data.List)
                {
                    items.Add(item);
                }
                // The cache receives a List copy of the collection after the new items are added,
                // so it holds exactly what is now shown.
                if (cacheAction != null)
                    await cacheAction(items.ToList());
                // With a positive Total, more pages exist while fewer items are shown: Total 45
                // with 20 items gives true. With Total 0 or less, a non-empty page means more may
                // follow: 10 items gives true, and a later empty page gives false.
                if (result.Content.Data.Total > 0)
                    items.HasMore = items.Count < result.Content.Data.Total;
                else
                    items.HasMore = result.Content.Data.List.Count > 0;
            }
            else
                ToastManager.Show(result.ErrorMessage);
            items.IsRefreshing = false;
        }

        /// <summary>
        /// 请求服务器，加载列表数据
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="request">如何请求数据</param>
        /// <param name="resultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="items">列表</param>
        private async Task LoadItems<T>(Task<RequestResult<ApiResult<ListResult<T>>>> request,
            Action<ApiResult<ListResult<T>>> resultAction,
            ObservableCollectionExt<T> items)
        {
            // A load is skipped while another load is running, after HasMore became false, or
            // during a refresh, which would otherwise clear the list while this page is being
            // appended.
            if (items.IsLoading || !items.HasMore || items.IsRefreshing)
                return;
            items.IsLoading = true;
            var result = await request;
            if (result.IsSuccess)
            {
                if (resultAction != null)
                    resultAction(result.Content);
                if (result.Content.Data.List.Count > 0)
                {
                    foreach (var item in result.Content.Data.List)
                    {
                        items.Add(item);
                    }
                }
                // Same rule as in RefreshItems: with Total 45, the load that brings the list to 45
                // items sets HasMore to false and stops further loads.
                if (result.Content.Data.Total > 0)
                    items.HasMore = items.Count < result.Content.Data.Total;
                else
                    items.HasMore = result.Content.Data.List.Count > 0;
            }
            else
                ToastManager.Show(result.ErrorMessage);
            // Cleared on both success and failure, so the next scroll-triggered load can run.
            items.IsLoading = false;
        }

        /// <summary>
        /// 加载列表数据(由调用方判断是否还有更多数据)
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="items">列表</param>
        /// <param name="type">操作类型(如果为Load,返回结果为列表数据)</param>
        /// <param name="refreshRequest">如何请求数据</param>
        /// <param name="refreshHasMore">刷新后判断是否还有更多数据</param>
        /// <param name="refreshResultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="loadRequest">如何请求数据</param>
        /// <param name="loadHasMore">加载后判断是否还有更多数据</param>
        /// <param name="loadResultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="loadCache">从缓存获取列表数据(如果null则跳过该步骤)</param>
        /// <param name="saveCache">仅在利用刷新的时候保存数据(如果null则跳过该步骤)</param>
        protected async void RequestItems<T>(ObservableCollectionExt<T> items, string type,
            Func<Task<RequestResult<ApiResult<ListResult<T>>>>> refreshRequest,
            Func<ListResult<T>, bool> refreshHasMore,
            Action<ApiResult<ListResult<T>>> refreshResultAction,
            Func<int, Task<RequestResult<ApiResult<ListResult<T>>>>> loadRequest,
            Func<ListResult<T>, bool> loadHasMore,
            Action<ApiResult<ListResult<T>>> loadResultAction,
            Task<List<T>> loadCache,
            Func<List<T>, Task> saveCache)
        {
            ListActionType actionType;
            // Same dispatch as the other RequestItems overload, except that HasMore comes from the
            // caller's predicates and the server's Result field is checked.
            if (Enum.TryParse(type, out actionType))
            {
                switch (actionType)
                {
                    case ListActionType.Load:
                        // loadHasMore goes to the overload of LoadItems that takes a predicate,
                        // and items.Count is again the offset passed to loadRequest.
                        await LoadItems(loadRequest(items.Count), loadResultAction, loadHasMore, items);
                        break;
                    case ListActionType.Refresh:
                        if (items.Count == 0 && loadCache != null)
                        {
                            var result = await loadCache;
                            if (result != null)
                            {
                                foreach (var item in result)
                                {
                                    items.Add(item);
                                }
                            }
                        }
                        // refreshHasMore picks the RefreshItems overload that takes a predicate
                        // and leaves the server Total to the caller.
                        await RefreshItems(refreshRequest(), refreshResultAction, refreshHasMore, saveCache, items);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                throw new NotImplementedException("类型参数传递错误，只支持load和refresh");
            }
        }

        /// <summary>
        /// 刷新列表数据(由调用方判断是否还有更多数据)
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="request">如何请求数据</param>
        /// <param name="resultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="hasMore">判断是否还有更多数据</param>
        /// <param name="cacheAction">保存数据结果(如果null则跳过该步骤)</param>
        /// <param name="items">列表</param>
        private async Task RefreshItems<T>(Task<RequestResult<ApiResult<ListResult<T>>>> request,
            Action<ApiResult<ListResult<T>>> resultAction,
            Func<ListResult<T>, bool> hasMore,
            Func<List<T>, Task> cacheAction,
            ObservableCollectionExt<T> items)
        {
            // Same guard as the other RefreshItems: a running refresh makes this call return, and
            // the flag is cleared at the end.
            if (items.IsRefreshing)
                return;
            items.IsRefreshing = true;
            var result = await request;
            if (result.IsSuccess)
            {
                if (resultAction != null)
                    resultAction(result.Content);
                // resultAction has already run at this point, so it sees every successful
                // response. The list is updated only when Result equals 1. Any other value shows a
                // fixed toast and leaves the items as they were.
                if (result.Content.Result == 1)
                {
                    // An empty page leaves the current items, for example the cached ones, in
                    // place and does not overwrite the cache. HasMore is still set from the
                    // predicate.
                    if (result.Content.Data.List.Count > 0)
                    {
                        items.Clear();
                        foreach (var item in result.Content.Data.List)
                        {
                            items.Add(item);
                        }
                        if (cacheAction != null)
                            await cacheAction(items.ToList());
                    }
                    // The caller decides from the returned ListResult whether another page can be
                    // requested, for example by comparing a page size with the number of items
                    // returned.
                    items.HasMore = hasMore(result.Content.Data);
                }
                else
                    ToastManager.Show("出错了");
            }
            else
                ToastManager.Show(result.ErrorMessage);
            items.IsRefreshing = false;
        }

        /// <summary>
        /// 请求服务器，加载列表数据(由调用方判断是否还有更多数据)
        /// </summary>
        /// <typeparam name="T">列表数据类型</typeparam>
        /// <param name="request">如何请求数据</param>
        /// <param name="resultAction">处理数据结果(如果null则跳过该步骤)</param>
        /// <param name="hasMore">判断是否还有更多数据</param>
        /// <param name="items">列表</param>
        private async Task LoadItems<T>(Task<RequestResult<ApiResult<ListResult<T>>>> request,
            Action<ApiResult<ListResult<T>>> resultAction,
            Func<ListResult<T>, bool> hasMore,
            ObservableCollectionExt<T> items)
        {
            // Same guards as the other LoadItems: no load while one is running, after the last
            // page, or during a refresh.
            if (items.IsLoading || !items.HasMore || items.IsRefreshing)
                return;
            items.IsLoading = true;
            var result = await request;
            if (result.IsSuccess)
            {
                // Unlike refresh, a Result other than 1 shows no toast, skips resultAction and
                // leaves HasMore as it was.
                if (result.Content.Result == 1)
                {
                    if (resultAction != null)
                        resultAction(result.Content);
                    if (result.Content.Data.List.Count > 0)
                    {
                        foreach (var item in result.Content.Data.List)
                        {
                            items.Add(item);
                        }
                    }
                    items.HasMore = hasMore(result.Content.Data);
                }
            }
            else
                ToastManager.Show(result.ErrorMessage);
            // Reset on every path, so a failed or rejected page does not block later loads.
            items.IsLoading = false;
        }

        /// <summary>
        /// 请求服务器
        /// </summary>
        /// <typeparam name="T">服务器返回的结果类型</typeparam>
        /// <param name="request">如何请求数据</param>
        /// <param name="action">处理数据结果(如果null则跳过该步骤)</param>
        public async Task Request<T>(Task<RequestResult<ApiResult<T>>> request, Action<ApiResult<T>> action)
        {
            // Sends a single request outside the list logic. action runs only when the request
            // succeeds, and a failure is shown as a toast with the error message.
            var result = await request;
            if (result.IsSuccess)
            {
                if (action != null)
                    action(result.Content);
            }
            else
                ToastManager.Show(result.ErrorMessage);
        }

        /// <summary>
        /// 检查用户是否登录了，如果没有登录便弹出提示
        /// 切忌要将本方法放在Binding语句中
        /// </summary>
        /// <returns>用户是否登录了</returns>
        protected bool CheckLog()
        {
            // Uses the UserInfoManager resolved in the constructor. When the user is not logged in
            // it shows a toast as a side effect and returns false.
            if (UserInfoManager.IsLog)
                return true;
            else
                ToastManager.Show("您还没有登陆，请先登录");
            return false;
        }
    }
}
