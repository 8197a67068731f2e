/*
 * Supplies a design-time profile page: it passes null for both services to the base constructor,
 * then replaces the empty placeholder profile with one deserialized from a fixed JSON literal, so
 * bound views show filled-in fields without calling any service.
 */
using Telrotec.Domain.Models;
using Telrotec.ViewModels.UserProfile;
using Newtonsoft.Json;

namespace Telrotec.ViewModels.SampleData
{

    public class UserProfileViewModelSampleData : UserProfileViewModel
    {
        public UserProfileViewModelSampleData()
            : base(null, null)
        {
            const string jsonString = @"{""userinfo"":{""desc"":""\u5f97"",""gender"":2,""icon"":""http:\/\/icons.example\/icon\/001\/100001\/52fe827ddc39cbe97585110b42e99327_180"",""uid"":100001,""uname"":""sampleuser\u70b9"",""fans"":0,""star"":1,""visitor"":2,""articleNum"":0,""tingNum"":0,""timelineNum"":4,""favPostsNum"":0,""favTingNum"":4,""coverimg"":""http:\/\/static.example\/upload\/20140428\/cba6838c0d36665e32b9070ad46e0006.PNG"",""medals"":[],""about_url"":""http:\/\/profiles.example\/profile\/100001\/about""},""is_myself"":0,""ifStar"":0,""ifFans"":0}";
            // The assignment goes through the UserProfile setter, so bindings get the same change
            // notification they get from a live load.
            this.UserProfile = JsonConvert.DeserializeObject<UserProfileResult>(jsonString);
        }
    }
}
