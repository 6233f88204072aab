// Stand-in for the phone platform: starts the app as the Android head would and prints the page
// that opened.
namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Phone.Start();
        }
    }
}
