/*
 * Shared message name; because it is a const, its value compiles into each caller.
 */
namespace PriteTra.Statics
{
    public static class MessagingServiceConstants
    {
        public const string AUTHENTICATED = "AUTHENTICATED";
    }
}
