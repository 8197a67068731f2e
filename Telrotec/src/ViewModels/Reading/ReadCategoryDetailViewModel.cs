/*
 * Loads a paged list of read items for one category, picked by Type, through the read service.
 * RequestRead hands the base class's RequestItems a first-page loader, a next-page loader, the
 * cached category result and a callback that writes results back to the cache, with Type's string
 * form as the cache key.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models.Read;
using Telrotec.Domain.Service;
using Calnotec.Utility.Extensions;
using System;
using System.Linq;

namespace Telrotec.ViewModels.Reading
{
	public class ReadCategoryDetailViewModel : ViewModelBase
	{
		private readonly IReadService readService;

		public string Title { get; set; }

		public int Type { get; set; }

		public ObservableCollectionExt<ReadItem> ReadItems { get; set; }

		public ReadCategoryDetailViewModel(IReadService readService)
		{
			this.readService = readService;

			// Page size 25 is the count requested both for the first page and for each later page.
			this.ReadItems = new ObservableCollectionExt<ReadItem>() { PageCount = 25 };
		}

		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);

			this.RequestRead("Refresh");
		}

		public void RequestRead(string type)
		{
			this.RequestItems(
				this.ReadItems,
				type,
				() => readService.GetReadCategoryDetail(Type, 0, this.ReadItems.PageCount),
				null,
				count => readService.GetReadCategoryDetail(Type, this.ReadItems.Count, this.ReadItems.PageCount),
				null,
				CacheManager.GetReadCategory(Type.ToString()),
				result => CacheManager.SetReadCategory(Type.ToString(), result));
		}
	}
}
