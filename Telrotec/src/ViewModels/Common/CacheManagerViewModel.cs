/*
 * Lists three cache kinds, articles, images and lists, each paired with a size text that starts as
 * a placeholder saying it is being calculated. Nothing in this class replaces those texts after
 * the view loads.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Telrotec.ViewModels.Common;

namespace Telrotec.ViewModels.Common
{
    public class CacheManagerViewModel : ViewModelBase
    {
        public ObservableCollection<KeyValuePair<string, string>> Items { get; set; }

        public CacheManagerViewModel()
        {
            var items = new ObservableCollection<KeyValuePair<string, string>>();
            items.Add(new KeyValuePair<string, string>("文章缓存", "正在计算"));
            items.Add(new KeyValuePair<string, string>("图片缓存", "正在计算"));
            items.Add(new KeyValuePair<string, string>("列表缓存", "正在计算"));
            Items = items;
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }
    }
}
