// Stand-in for a Xamarin.Forms platform (there is no renderer here): the services that
// Device and Application need, a ticker and timers, and the alerts a platform would show.
// Shared by the headless host, the card control's example and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace HeadlessPlatform
{
    public static class HeadlessForms
    {
        static readonly object gate = new object();
        static bool started;

        /// <summary>The alerts that Page.DisplayAlert opened and nobody answered yet.</summary>
        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();

        public static void Init()
        {
            lock (gate)
            {
                if (started)
                    return;
                started = true;
                Device.PlatformServices = new Services();
                Device.Info = new Info();
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                MessagingCenter.Subscribe<Page, AlertArguments>(typeof(HeadlessForms), Page.AlertSignalName,
                    (page, alert) => { lock (Alerts) Alerts.Add(alert); });
            }
        }

        /// <summary>Answers the oldest open alert as a tap on one of its buttons would.</summary>
        public static bool AnswerAlert(string button)
        {
            AlertArguments alert;
            lock (Alerts)
            {
                alert = Alerts.Find(a => a.Accept == button || a.Cancel == button);
                if (alert is null)
                    return false;
                Alerts.Remove(alert);
            }
            alert.SetResult(alert.Accept == button);
            return true;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        sealed class Info : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        sealed class HeadlessTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => SendSignals(), null, 0, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }

        /// <summary>The application's file store (UriImageSource keeps its cache there), a folder of the local application data.</summary>
        sealed class Store : IIsolatedStorageFile
        {
            static string At(string path) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HeadlessForms", path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(At(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(At(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(At(path), mode, access, share));
        }

        sealed class Services : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired => false;
            public string RuntimePlatform => "Headless";
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            /// <summary>
            /// This runs the action at once on the calling thread, and IsInvokeRequired is false. A
            /// real platform instead queues the action on its UI thread.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new HeadlessTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 20;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// The cancellation token is ignored here.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri);
            public IIsolatedStorageFile GetUserStoreForApplication() => new Store();
            /// <summary>
            /// Opening a link and quitting the application do nothing in this stub.
            /// </summary>
            public void OpenUriAction(Uri uri) { }
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                // The callback runs on a thread-pool thread, not the platform's UI thread, and the
                // timer stops once the callback returns false.
                timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
            }
            public void QuitApplication() { }
            /// <summary>
            /// Every view measures as at most 100 by 20, whatever its content.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
                => new SizeRequest(new Size(Math.Min(100, widthConstraint), Math.Min(20, heightConstraint)));
        }
    }
}
