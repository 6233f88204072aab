/*
 * Login response data: access token, message, display name and user ID.
 */
namespace PriteTra.Models.Login
{
    public class LoginItem
    {
        public string access_token { get; set; }
        public string Message { get; set; }
        public string displayName { get; set; }
        public string UserID { get; set; }
    }
}
