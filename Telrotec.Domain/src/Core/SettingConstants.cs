/*
 * String keys for stored settings: two maximum message ids, the user JSON and an exception entry.
 * Only the key text lives here.
 */
namespace Telrotec.Domain.Core
{
    public class SettingConstants
    {
        #region Setting
        public const string MaxSubjectMessageId = "max_subjectmessage_id";
        public const string MaxLetterMessageId = "max_lettermessage_id";
        public const string UserJson = "userJson";
        public const string Exception = "ex";
        #endregion
    }
}
