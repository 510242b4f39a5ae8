/*
 * Exercises the home page and the new-playlist form on freshly started apps: saved playlists
 * listed at start, the last shell item leading back home, alerts for an empty name and a refused
 * login, an M3U playlist saved, and the dark-mode switch kept across app restarts. Alerts are
 * found by their text in HeadlessForms.Alerts and answered with OK before the form is used again.
 */
using HeadlessPlatform;
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Themes;
using IPTV_PLAYER.ViewModels;
using IPTV_PLAYER.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xunit;

namespace IPTV_PLAYER.Tests
{
    [Collection("App")]
    public class HomeTests
    {
        readonly AppFixture fixture;
        public HomeTests(AppFixture fixture) => this.fixture = fixture;

        static bool Alerted(string text)
        {
            // The list is polled while the view model's async save runs, so it is read under a
            // lock on the list itself.
            lock (HeadlessForms.Alerts)
                return HeadlessForms.Alerts.Any(a => a.Message.Contains(text));
        }

        [Fact]
        public async Task Start_ListsSavedPlaylists_AndTheHomeMenuItemGoesBackHome()
        {
            using (DataBaseContext db = new DataBaseContext())
            {
                // Saved before StartApp, so the home view model must read it from the database
                // when the app starts.
                db.PlayLists.Add(new PlayList { Name = "Saved at start", Server = "http://tv.test", Username = "u", Password = "p" });
                db.SaveChanges();
            }
            (App app, Page home) = AppFixture.StartApp();
            HomeViewModel vm = (HomeViewModel)home.BindingContext;
            Assert.Contains(vm.PlayLists, p => p.Name == "Saved at start");
            Assert.Equal(app.AppVersion, vm.AppVersion);

            vm.AddPlayListCommand.Execute(null);
            await AppFixture.Until(() => Shell.Current.CurrentPage is NewPlayListPage);
            ((IMenuItemController)Shell.Current.Items.Last()).Activate();
            await AppFixture.Until(() => Shell.Current.CurrentPage == home);
        }

        [Fact]
        public async Task NewPlayList_TellsEmptyName_RefusesWrongPassword_SavesWhatTheServerAccepts()
        {
            (App _, Page home) = AppFixture.StartApp();
            ((HomeViewModel)home.BindingContext).AddPlayListCommand.Execute(null);
            await AppFixture.Until(() => Shell.Current.CurrentPage is NewPlayListPage);
            NewPlayListViewModel vm = (NewPlayListViewModel)Shell.Current.CurrentPage.BindingContext;
            // A unique name finds this row in the database shared by every test in the collection.
            string name = "Added " + Guid.NewGuid();

            vm.SaveCommand.Execute(null);
            // The first save has nothing filled in and must raise an alert about the empty name.
            await AppFixture.Until(() => Alerted("Name is empty"));
            HeadlessForms.AnswerAlert("OK");

            vm.Name = name;
            vm.Server = fixture.Server.Url;
            vm.Username = "demo";
            vm.Password = "wrong";
            vm.SaveCommand.Execute(null);
            // The server rejects the wrong password; the form must alert, stop being busy and stay
            // open.
            await AppFixture.Until(() => Alerted("refused"));
            HeadlessForms.AnswerAlert("OK");
            Assert.False(vm.IsBusy);
            Assert.IsType<NewPlayListPage>(Shell.Current.CurrentPage);

            // With Xtream set to Loading, the save works from the M3U address below.
            vm.Xtream = LayoutState.Loading;
            vm.Url = $"{fixture.Server.Url}/get.php?username=demo&password=demo&type=m3u_plus&output=ts";
            vm.SaveCommand.Execute(null);
            await AppFixture.Until(() => Shell.Current.CurrentPage == home);
            using DataBaseContext db = new DataBaseContext();
            PlayList saved = db.PlayLists.Single(p => p.Name == name);
            // The saved password is demo, not the wrong one typed earlier, so the account comes
            // from the M3U address.
            Assert.Equal((fixture.Server.Url, "demo", "demo"), (saved.Server, saved.Username, saved.Password));
            Assert.Contains(((HomeViewModel)home.BindingContext).PlayLists, p => p.Name == name);
        }

        [Fact]
        public void ThemeSwitch_SurvivesANewApp()
        {
            (App _, Page home) = AppFixture.StartApp();
            home.FindByName<Switch>("DarkModeSwitch").IsToggled = false;
            // Turning the switch off leaves LightTheme as the only merged dictionary.
            Assert.IsType<LightTheme>(Application.Current.Resources.MergedDictionaries.Single());

            (App restarted, Page again) = AppFixture.StartApp();
            Assert.IsType<LightTheme>(restarted.Resources.MergedDictionaries.Single());
            Assert.False(again.FindByName<Switch>("DarkModeSwitch").IsToggled);

            again.FindByName<Switch>("DarkModeSwitch").IsToggled = true;
            // Switching back on is checked through yet another new app.
            Assert.IsType<DarkTheme>(AppFixture.StartApp().app.Resources.MergedDictionaries.Single());
        }
    }
}
