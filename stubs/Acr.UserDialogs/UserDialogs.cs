// Stand-in for Acr.UserDialogs (not served by the registry). A dialog is the device's screen: each
// alert is written to standard output and kept in Shown, so the host can read what the user saw.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void Alert(string message, string title, string okText);

        Task AlertAsync(string message, string title, string okText);

        void ShowLoading();

        void HideLoading();
    }

    public static class UserDialogs
    {
        /// <summary>
        /// Set by the platform when the app starts, as the phone's head does.
        /// </summary>
        public static IUserDialogs Instance { get; set; }
    }

    public class ConsoleUserDialogs : IUserDialogs
    {
        public List<string> Shown { get; } = new List<string>();

        public void Alert(string message, string title, string okText)
        {
            lock (Shown)
                Shown.Add(message);
            Console.WriteLine($"[alert] {title}: {message} [{okText}]");
        }

        public Task AlertAsync(string message, string title, string okText)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public void ShowLoading()
        {
        }

        public void HideLoading()
        {
        }
    }
}
