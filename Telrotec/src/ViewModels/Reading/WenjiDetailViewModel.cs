/*
 * Exposes only a settable Title on top of ViewModelBase.
 */
namespace Telrotec.ViewModels.Reading
{
	public class WenjiDetailViewModel : ViewModelBase
	{
		public string Title { get; set; }
	}
}
