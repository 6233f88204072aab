// Stand-in for Xamarin.Forms' Android platform services, with no drawing: work for the main thread
// runs on the caller's thread, what the app's awaits hand back to the main thread runs one piece at
// a time, animations just finish, the status bar keeps its style, and the app's properties are kept
// in a file in the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using PriteTra;
using PriteTra.Services;
using PriteTra.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new FinishingTicker();

        public Assembly[] GetAssemblies() => new[] { typeof(App).Assembly };

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }

    /// <summary>
    /// A ticker the system has switched off, under which every animation finishes at once.
    /// </summary>
    class FinishingTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    /// <summary>
    /// The phone's main thread: the work that the app's awaits hand back to it runs one piece at a
    /// time, as on the phone's UI thread, so no two of them change the pages at once.
    /// </summary>
    class MainThread : SynchronizationContext
    {
        readonly object turn = new object();

        public override void Post(SendOrPostCallback callback, object state)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                lock (turn)
                {
                    SetSynchronizationContext(this);
                    callback(state);
                    SetSynchronizationContext(null);
                }
            });
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties in properties.xml in the device's data folder.
    /// </summary>
    class PropertyStore : IDeserializer
    {
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        static string FilePath => Path.Combine(Phone.DataFolder, "properties.xml");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
                return Task.FromResult<IDictionary<string, object>>(null);
            using (var stream = File.OpenRead(FilePath))
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (serializer)
            {
                Directory.CreateDirectory(Phone.DataFolder);
                using (var stream = File.Create(FilePath))
                    serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The device's status bar: it keeps the style the app last set.
    /// </summary>
    public class StatusBarStyleManager : IStatusBarStyleManager
    {
        public ThemeManager.Themes Style { get; private set; }

        public void SetLightTheme() => Style = ThemeManager.Themes.Light;

        public void SetDarkTheme() => Style = ThemeManager.Themes.Dark;
    }
}
