/*
 * Runs headless UI tests of a playlist's account page. Each test opens a playlist by account name
 * through the fixture, presses buttons by their text with Ui.Click, and polls with Until because
 * loading, navigation and purchases finish asynchronously. The tests cover the details the server
 * reports, the expired and refused states after Update, sign-out removing the playlist and its
 * bookmarks, and Upgrade with a failing and then a paying billing service. xUnit runs the tests of
 * the "App" collection one at a time.
 */
using HeadlessPlatform;
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Models;
using IPTV_PLAYER.ViewModels;
using IPTV_PLAYER.Views;
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;
using static IPTV_PLAYER.Tests.AppFixture;

namespace IPTV_PLAYER.Tests
{
    [Collection("App")]
    public class AccountTests
    {
        readonly AppFixture fixture;

        public AccountTests(AppFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Returns the account page of the opened playlist without selecting its tab. Single throws
        /// unless the tabbed page holds exactly one PlayerInfosPage.
        /// </summary>
        async Task<PlayerInfosPage> Account(string account)
            => (await Ui.OpenPlayList(fixture, account)).Children.OfType<PlayerInfosPage>().Single();

        [Fact]
        public async Task AccountShownThenBackHome()
        {
            TabbedPlayListPage tabs = await Ui.OpenPlayList(fixture, "demo");
            PlayerInfosViewModel vm = await Ui.Loaded<PlayerInfosViewModel>(Ui.Show<PlayerInfosPage>(tabs));
            AccountInfos i = vm.Infos;
            // ActiveConnections is expected to be "0" because the server always sends active_cons
            // as "0".
            Assert.Equal(("demo", "Active", true, false, "2", "0"), (i.Username, i.Status, i.IsActive, i.IsTrial, i.MaximumConnections, i.ActiveConnections));
            // Both dates are compared as local times converted from Unix seconds, so the assertion
            // holds in whatever time zone the test runs.
            Assert.Equal((DateTimeOffset.FromUnixTimeSeconds(1704067200).LocalDateTime, DateTimeOffset.FromUnixTimeSeconds(4102444800).LocalDateTime), (i.CreatedAt.Value, i.ExpirationDate.Value));
            // Url and Port are checked against the fixture's server address, which the server
            // echoes in server_info.
            Assert.Equal(("demo", "m3u8, ts", fixture.Server.Url, new Uri(fixture.Server.Url).Port.ToString()), (vm.DecryptedPassword, vm.AllowedOutputFormats, vm.Url, i.Port));
            Ui.Click(tabs.CurrentPage, "Back");
            // Navigation finishes asynchronously, so the test waits until the shell's current page
            // is the home page instead of checking it at once.
            await Until(() => Shell.Current.CurrentPage is HomePage);
        }

        [Fact]
        public async Task UpdateShowsExpiredThenRefusedAccount()
        {
            // The tab is not shown: only Update asks the server.
            PlayerInfosPage page = await Account("expired");
            Ui.Click(page, "Update");
            PlayerInfosViewModel vm = await Ui.Loaded<PlayerInfosViewModel>(page);
            Assert.Equal(("Expired", false, true), (vm.Infos.Status, vm.Infos.IsActive, vm.Infos.IsTrial));
            // The server marks the account Expired because its exp_date is earlier than the
            // current time.
            Assert.True(vm.Infos.ExpirationDate < DateTime.Now);
            using (DataBaseContext db = new DataBaseContext())
            {
                // Changing the stored password means the next Update sends credentials that match
                // no account. The server then answers auth 0, which the test expects to appear as
                // "Refused".
                db.PlayLists.Find(vm.ID).Password = "changed";
                db.SaveChanges();
            }
            Ui.Click(page, "Update");
            // The test waits for both the status and MainState Success, so it only passes once the
            // second update has fully settled.
            await Until(() => vm.Infos.Status == "Refused" && vm.MainState == Xamarin.CommunityToolkit.UI.Views.LayoutState.Success);
        }

        [Fact]
        public async Task SignOutDeletesPlayListAndBookmarks()
        {
            PlayerInfosPage page = await Account("demo");
            int id = ((PlayerInfosViewModel)page.BindingContext).ID;
            using (DataBaseContext db = new DataBaseContext())
            {
                // Adds a bookmark for this playlist so the test can check that sign-out also
                // deletes bookmarks.
                db.Bookmarks.Add(new Bookmark { PlayListID = id, Stream_id = 101, Stream_type = "live" });
                db.SaveChanges();
            }
            Ui.Click(page, "Sign Out");
            await Until(() => Shell.Current.CurrentPage is HomePage);
            using (DataBaseContext db = new DataBaseContext())
                Assert.False(db.PlayLists.Any(p => p.Id == id) || db.Bookmarks.Any(b => b.PlayListID == id));
            Assert.DoesNotContain(((HomeViewModel)Shell.Current.CurrentPage.BindingContext).PlayLists, p => p.Id == id);
        }

        [Fact]
        public async Task UpgradeUnpaidThenPaid()
        {
            PlayerInfosPage page = await Account("demo");
            Ui.Click(page, "Upgrade");
            await Until(() => { lock (HeadlessForms.Alerts) return HeadlessForms.Alerts.Any(a => a.Message == "The purchase did not complete."); });
            // Answering the alert must succeed, and ads must still be visible, which shows that
            // the failed purchase unlocked nothing.
            Assert.True(HeadlessForms.AnswerAlert("OK") && Ads.IsVisible);

            IInAppBilling store = CrossInAppBilling.Current;
            // The global billing service is swapped for one that always pays. The finally block
            // restores it, so later tests in the collection use the original service.
            CrossInAppBilling.Current = new PaidBilling();
            try
            {
                Ui.Click(page, "Upgrade");
                // Both the global Ads flag and the page's own myAds view must be hidden.
                await Until(() => !Ads.IsVisible && !page.FindByName<View>("myAds").IsVisible);
            }
            finally
            {
                CrossInAppBilling.Current = store;
            }
        }

        /// <summary>
        /// Reports every purchase as Purchased for whatever product id was requested.
        /// </summary>
        class PaidBilling : IInAppBilling
        {
            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
                => Task.FromResult(new InAppBillingPurchase { ProductId = productId, State = PurchaseState.Purchased });
        }
    }
}
