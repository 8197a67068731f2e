/*
 * Static, awaitable update entry point that receives an IDataService.
 */
using System.Threading.Tasks;
using Telrotec.Domain.Interface;

namespace Telrotec.Helpers
{
    public class UpdateHelper
    {
        public async static Task Update(IDataService dataService)
        {
        }
    }
}
