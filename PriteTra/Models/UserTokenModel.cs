/*
 * Stored user session: login type, user level, user ID, access token, display name and the integer
 * expires_in value.
 */
namespace PriteTra.Models
{
    public class UserTokenModel
    {
        public string LoginType { get; set; }
        public int userLevelID { get; set; }
        public string UserID { get; set; }
        public string access_token { get; set; }
        public string displayName { get; set; }
        public int expires_in { get; set; }
    }
}
