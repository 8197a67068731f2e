/*
 * Declares a profile type that has no members at all.
 */
namespace Telrotec.Domain.Models
{
    public class UserProfile
    {
    }
}
