// Stand-in for the company's back-end server: starts it on the framework's own web server.
namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            CompanyServer.Create(args).Run();
        }
    }
}
