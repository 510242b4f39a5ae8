using HeadlessPlatform;
using IPTV_PLAYER;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;
using XtreamServer;

namespace IPTV_PLAYER.Tests
{
    /// <summary>
    /// Forms ready with no platform, a server stand-in on a free loopback port, and the app's data
    /// (database, preferences) in a temp folder of its own.
    /// </summary>
    public class AppFixture : IDisposable
    {
        [ModuleInitializer]
        internal static void RedirectLocalData()
            => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("iptv-tests").FullName);

        public StandInServer Server { get; }

        public AppFixture()
        {
            HeadlessForms.Init();
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new StandInServer($"http://{IPAddress.Loopback}:{port}/");
            Server.Start();
        }

        /// <summary>A new App as the platform starts it: the first Shell page made and shown, the shell
        /// enabled as a renderer would (only then do its alerts reach HeadlessForms.Alerts).</summary>
        public static (App app, Page home) StartApp()
        {
            App app = new App();
            Application.Current = app;
            Shell shell = (Shell)app.MainPage;
            shell.IsPlatformEnabled = true;
            Page home = (Page)((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            return (app, home);
        }

        /// <summary>Waits for async view-model work to reach a state.</summary>
        public static async Task Until(Func<bool> done, int timeoutMs = 10000)
        {
            for (int waited = 0; !done() && waited < timeoutMs; waited += 20)
                await Task.Delay(20);
            Assert.True(done());
        }

        public void Dispose() => Server.Dispose();
    }

    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
