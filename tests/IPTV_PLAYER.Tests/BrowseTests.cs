/*
 * Drives the app through its real view models and pages against the fixture's server. Ui starts a
 * fresh App, saves and opens a playlist, switches tabs with the appearing events a platform would
 * send, and waits until the next view model reports LayoutState.Success. BrowseTests then reads
 * titles, lists, popups and player addresses from what loaded. Every test in the "App" collection
 * shares one database, so each test adds its own playlist rather than expecting an empty store.
 * The playback helper closes the player it checks, so a test can open further items afterwards.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.ViewModels;
using IPTV_PLAYER.Views;
using LibVLCSharp.Shared;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;
using Xunit;
using static IPTV_PLAYER.Tests.AppFixture;

namespace IPTV_PLAYER.Tests
{
    /// <summary>A playlist opened from the home page, and its pages reached as taps reach them.</summary>
    static class Ui
    {
        /// <summary>
        /// Saves a playlist whose name, user and password are all the account string and whose
        /// server is the fixture's address, then opens it as the home page's command would.
        /// </summary>
        public static async Task<TabbedPlayListPage> OpenPlayList(AppFixture fixture, string account)
        {
            (App _, Page home) = StartApp();
            PlayList play_list = new PlayList { Name = account, Server = fixture.Server.Url, Username = account, Password = account };
            using (DataBaseContext db = new DataBaseContext())
            {
                db.PlayLists.Add(play_list);
                db.SaveChanges();
            }
            ((HomeViewModel)home.BindingContext).OpenPlayListCommand.Execute(play_list);
            // Navigation runs asynchronously, so the current Shell page is polled until the tabbed
            // playlist page arrives.
            await Until(() => Shell.Current.CurrentPage is TabbedPlayListPage);
            return (TabbedPlayListPage)Shell.Current.CurrentPage;
        }

        /// <summary>Selects a tab and sends the Disappearing and Appearing a platform would.</summary>
        public static T Show<T>(TabbedPlayListPage tabs) where T : Page
        {
            // Single throws if the tab type occurs zero or several times, so each tab class must
            // appear exactly once among the children.
            T page = tabs.Children.OfType<T>().Single();
            // The old tab gets Disappearing before the switch and the new one Appearing after it,
            // the order a platform uses; the bookmark test relies on that Appearing to reload its
            // list.
            tabs.CurrentPage.SendDisappearing();
            tabs.CurrentPage = page;
            page.SendAppearing();
            return page;
        }

        /// <summary>The view model of the page given, or else of the page navigated to, once loaded.</summary>
        public static async Task<T> Loaded<T>(Page page = null) where T : BaseViewModel
        {
            // With no page given, Shell.Current.CurrentPage is read anew on every poll, so a
            // navigation still under way is waited for as well as the loading.
            await Until(() => (page ?? Shell.Current.CurrentPage).BindingContext is T vm && vm.MainState == LayoutState.Success);
            return (T)(page ?? Shell.Current.CurrentPage).BindingContext;
        }

        public static async Task<T> Popup<T>(Command command, object item) where T : BaseViewModel
        {
            Popup shown = null;
            // The hook captures the popup the command shows; it is cleared again below so later
            // commands are not captured.
            NavigationExtensions.PopupShown = popup => shown = popup;
            command.Execute(item);
            // shown stays null until the hook fires, so the null-conditional keeps the poll false
            // until then.
            await Until(() => shown?.BindingContext is T vm && vm.MainState == LayoutState.Success);
            NavigationExtensions.PopupShown = null;
            // The popup is dismissed before returning so none stays open for the test's next step.
            shown.Dismiss(null);
            return (T)shown.BindingContext;
        }

        /// <summary>The player shown plays the address ending so, and frees its player when closed.</summary>
        public static async Task Plays(string path)
        {
            INavigation nav = Shell.Current.Navigation;
            // The player opens modally, so the top of the modal stack is watched rather than the
            // Shell's current page.
            await Until(() => nav.ModalStack.LastOrDefault() is MediPlayerPage);
            MediPlayerPage page = (MediPlayerPage)nav.ModalStack.Last();
            MediaPlayer player = ((MediaPlayerElementPageViewModel)page.BindingContext).MediaPlayer;
            // Only the end of the media address is compared, since its start holds the fixture's
            // free port, which changes between runs.
            Assert.EndsWith(path, player.Media.Mrl);
            // Allows 15 s to reach Playing, longer than the 10 s default of Until.
            await Until(() => player.State == VLCState.Playing, 15000);
            await nav.PopModalAsync();
            // Once the modal page is popped, the player's native reference must be back to zero.
            Assert.Equal(IntPtr.Zero, player.NativeReference);
        }

        public static void Click(Element root, string text)
            => ((IButtonController)Find(root, e => (e as Button)?.Text == text || (e as SfButton)?.Text == text)).SendClicked();

        /// <summary>
        /// Depth-first through logical children: the element itself if it matches, otherwise the
        /// first match below it, or null when none matches.
        /// </summary>
        static Element Find(Element e, Func<Element, bool> match)
            => match(e) ? e : ((IElementController)e).LogicalChildren.Select(c => Find(c, match)).FirstOrDefault(f => f != null);
    }

    [Collection("App")]
    public class BrowseTests
    {
        readonly AppFixture fixture;

        public BrowseTests(AppFixture fixture) => this.fixture = fixture;

        async Task<LiveStreamsViewModel> OpenLiveCategory(string name)
        {
            // The live categories page is the first tab and the current one when the playlist
            // opens, so it is loaded without Show.
            LiveCategoriesViewModel live = await Ui.Loaded<LiveCategoriesViewModel>((await Ui.OpenPlayList(fixture, "demo")).Children[0]);
            return await Open<LiveStreamsViewModel>(live.LoadStreamsPageCommand, live.Categories, name);
        }

        static async Task<T> Open<T>(Command command, IEnumerable<Categories> categories, string name) where T : BaseViewModel
        {
            // Single requires exactly one category with that name.
            command.Execute(categories.Single(c => c.Category_name == name));
            return await Ui.Loaded<T>();
        }

        static async Task<MovieStreamsViewModel> OpenAction(TabbedPlayListPage tabs)
        {
            VodCategoriesViewModel vod = await Ui.Loaded<VodCategoriesViewModel>(Ui.Show<VodCategoriesPage>(tabs));
            return await Open<MovieStreamsViewModel>(vod.LoadStreamsPageCommand, vod.Categories, "Action");
        }

        static async Task<SerieStreamsViewModel> OpenDrama(TabbedPlayListPage tabs)
        {
            SerieCategoriesViewModel series = await Ui.Loaded<SerieCategoriesViewModel>(Ui.Show<SerieCategoriesPage>(tabs));
            return await Open<SerieStreamsViewModel>(series.LoadStreamsPageCommand, series.Categories, "Drama");
        }

        [Fact]
        public async Task LiveChannelPlaysFromItsCategory()
        {
            LiveStreamsViewModel streams = await OpenLiveCategory("News");
            // The title joins the category name with its stream count, 2 here.
            Assert.Equal("News: 2 live streams", streams.Title);
            streams.LoadMediaCommand.Execute(streams.Channels.Single(c => c.Stream_id == 101));
            await Ui.Plays("/live/demo/demo/101.ts");
        }

        [Fact]
        public async Task ChannelEpgIsDecoded()
        {
            LiveStreamsViewModel streams = await OpenLiveCategory("News");
            EPGViewModel epg = await Ui.Popup<EPGViewModel>(streams.GetChannelInfosCommand, streams.Channels.Single(c => c.Stream_id == 101));
            Assert.Contains(epg.EpgInfos, e => e.Title == "World Report" && e.Description == "Reports from our correspondents abroad.");
            Assert.All(epg.EpgInfos, e => Assert.Contains(e.Title, new[] { "Headlines", "World Report", "Weather" }));
            // Exactly one listing is marked now playing, and its local start and end times bracket
            // the current time.
            Assert.Single(epg.EpgInfos, e => e.NowPlaying && e.StartLocalTime <= DateTime.Now && DateTime.Now < e.EndLocalTime);
        }

        [Fact]
        public async Task CategoryNameWithAmpersandReachesItsStreams()
        {
            // The ampersand in the name must survive the request for the category's streams, which
            // return these two channels in this order.
            LiveStreamsViewModel streams = await OpenLiveCategory("Kids & Family");
            Assert.Equal("Kids & Family: 2 live streams", streams.Title);
            Assert.Equal(new[] { "Cartoon Corner", "Family Cinema" }, streams.Channels.Select(c => c.Name));
        }

        [Fact]
        public async Task MovieInfoIsShown()
        {
            MovieStreamsViewModel movies = await OpenAction(await Ui.OpenPlayList(fixture, "demo"));
            MovieInfoViewModel info = await Ui.Popup<MovieInfoViewModel>(movies.GetChannelInfosCommand, movies.Channels.Single(c => c.Stream_id == 201));
            Assert.Equal(("Night Convoy", "Mara Lind", "01:44:00"), (info.MovieInfos.name, info.MovieInfos.director, info.MovieInfos.duration));
        }

        [Fact]
        public async Task SerieEpisodePlays()
        {
            SerieStreamsViewModel series = await OpenDrama(await Ui.OpenPlayList(fixture, "demo"));
            series.LoadEpisodesCommand.Execute(series.SerieInfo.Single(s => s.Series_id == 301));
            SerieEpisodesViewModel episodes = await Ui.Loaded<SerieEpisodesViewModel>();
            Assert.Equal("Harbour Lights: 5 episodes", episodes.Title);
            // Episodes are picked by the season and episode code at the end of their title.
            episodes.LoadMediaCommand.Execute(episodes.Episodes.Single(e => e.title.EndsWith("S02E01 - Return")));
            // The episode plays from the /series/ address under its own id 1004, not the series id
            // 301.
            await Ui.Plays("/series/demo/demo/1004.mp4");
        }

        [Fact]
        public async Task BookmarkSetListedOpenedAndRemoved()
        {
            TabbedPlayListPage tabs = await Ui.OpenPlayList(fixture, "demo");
            BookmarksViewModel bookmarks = await Ui.Loaded<BookmarksViewModel>(Ui.Show<BookMarksPage>(tabs));
            Assert.Empty(bookmarks.Bookmarks);
            // A live channel that shares the series' id keeps its own bookmark.
            using (DataBaseContext db = new DataBaseContext())
            {
                // Tied to this playlist through the view model's ID; a live bookmark with stream
                // id 301, the same number as the Drama series' id.
                db.Bookmarks.Add(new Bookmark { PlayListID = bookmarks.ID, Stream_id = 301, Stream_type = "live", Name = "World News 24" });
                db.SaveChanges();
            }

            MovieStreamsViewModel movies = await OpenAction(tabs);
            movies.SetBookmarkCommand.Execute(movies.Channels.Single(c => c.Stream_id == 202));
            // Bookmarking runs asynchronously, so the channel's flag is polled.
            await Until(() => movies.Channels.Single(c => c.Stream_id == 202).IsBookMarked);
            // Going back to the tabs before opening the next category keeps the Shell stack from
            // growing.
            await Shell.Current.Navigation.PopAsync();
            SerieStreamsViewModel series = await OpenDrama(tabs);
            series.SetBookmarkCommand.Execute(series.SerieInfo.Single());
            await Until(() => series.SerieInfo.Single().IsBookMarked);
            await Shell.Current.Navigation.PopAsync();

            // Reloaded as the tab appears again.
            await Ui.Loaded<BookmarksViewModel>(Ui.Show<BookMarksPage>(tabs));
            // Sorting the strings makes the check independent of list order; live 301 and series
            // 301 both appear, so the type keeps them apart.
            Assert.Equal(new[] { "live 301 World News 24", "movie 202 Iron Harbour", "series 301 Harbour Lights" }, bookmarks.Bookmarks.Select(b => $"{b.Stream_type} {b.Stream_id} {b.Name}").OrderBy(s => s));
            bookmarks.OpenBookmarkCommand.Execute(bookmarks.Bookmarks.Single(b => b.Stream_type == "movie"));
            await Ui.Plays("/movie/demo/demo/202.mkv");
            bookmarks.OpenBookmarkCommand.Execute(bookmarks.Bookmarks.Single(b => b.Stream_type == "series"));
            SerieEpisodesViewModel episodes = await Ui.Loaded<SerieEpisodesViewModel>();
            // The series bookmark opens its episodes with the stored id as a string and all 5
            // episodes.
            Assert.Equal(("301", 5), (episodes.Serie_ID, episodes.Episodes.Count));
            await Shell.Current.Navigation.PopAsync();

            bookmarks.RemoveBookmarkCommand.Execute(bookmarks.Bookmarks.Single(b => b.Stream_type == "movie"));
            // Waits for both the recounted title and the finished reload before the list is read.
            await Until(() => bookmarks.Title == "Bookmarks: 2 items" && bookmarks.MainState == LayoutState.Success);
            Assert.Equal(new[] { "live", "series" }, bookmarks.Bookmarks.Select(b => b.Stream_type).OrderBy(t => t));
        }
    }
}
