/*
 * Persists the user and two social tokens in the "user/user.db" container and caches the user in a
 * field. In design mode the constructor assigns sample user data, so the designer shows a
 * filled-in user.
 */
using Newtonsoft.Json;
using Telrotec.Domain.Models;
using Calnotec.Common.Storage;
using Calnotec.Weibo.Social;
using Windows.ApplicationModel;

namespace Telrotec.Utility
{
    public class UserInfoManager : AppSettingContainer
    {
        public UserInfoManager()
            : base("user/user.db")
        {
            if (DesignMode.DesignModeEnabled)
            {
                User = JsonConvert.DeserializeObject<UserInfo>("{\"auth\":\"YOUR_AUTH_TOKEN\",\"uid\":100001,\"uname\":\"sampleuser\",\"icon\":\"http:\\/\\/images.example\\/icon\\/sample_180\"}");
            }
        }

        UserInfo user;
        public UserInfo User
        {
            get
            {
                // A missing user, or one with Uid 0, is reloaded from storage on each access, with
                // a fresh UserInfo passed as the default.
                if (user == null || user.Uid == 0)
                    user = Get<UserInfo>("user", new UserInfo(), true);
                return user;
            }
            set
            {
                user = value;
                Set("user", value, true);
                NotifyOfPropertyChange("User");
            }
        }

        /// <summary>
        /// Reads only the cached field, so it is false until User has been read or assigned with a
        /// positive Uid.
        /// </summary>
        public bool IsLog { get { return user != null && user.Uid > 0; } }

        public TokenResult WeiboToken
        {
            get { return Get<TokenResult>("weibo_token", null, true); }
            set { Set<TokenResult>("weibo_token", value, true); }
        }

        public TokenResult DoubanToken
        {
            get { return Get<TokenResult>("douban_token", null, true); }
            set { Set<TokenResult>("douban_token", value, true); }
        }

        public void Logout()
        {
            // Assigning null clears the cached field as well, so the next read of User goes back
            // to storage.
            User = null;
            Clear();
        }
    }
}
