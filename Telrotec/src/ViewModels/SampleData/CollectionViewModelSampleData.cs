/*
 * Creates a CollectionViewModel, passing null for both base constructor arguments.
 */
namespace Telrotec.ViewModels.SampleData
{
	public class CollectionViewModelSampleData : CollectionViewModel
	{
		public CollectionViewModelSampleData() : base(null, null) { }
	}
}
