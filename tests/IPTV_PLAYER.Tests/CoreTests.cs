/*
 * Checks app services away from the pages: bookmark flags set from the shared database, stream
 * addresses built from a connection, a data service reaching the fixture's server through a saved
 * playlist's id, and two input validation rules.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Validators.Rules;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xtream.Client;
using Xtream.Client.XtreamConnectionInfo;
using Xunit;

namespace IPTV_PLAYER.Tests
{
    [Collection("App")]
    public class CoreTests
    {
        readonly AppFixture fixture;
        public CoreTests(AppFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// The returned playlist carries the Id given on save, which callers use as the playlist
        /// id.
        /// </summary>
        static PlayList Save(string server, string password = "demo")
        {
            using DataBaseContext db = new DataBaseContext();
            PlayList play_list = new PlayList { Name = "Core", Server = server, Username = "demo", Password = password };
            db.PlayLists.Add(play_list);
            db.SaveChanges();
            return play_list;
        }

        [Fact]
        public void InitBookmarks_MarksOnlyThisPlaylistsItemsOfThatType()
        {
            int id = Save("http://tv.test").Id;
            using (DataBaseContext db = new DataBaseContext())
            {
                // One bookmark per case: a live match, a matching id under the movie type, a live
                // bookmark of another playlist (id + 1), and a series.
                db.Bookmarks.AddRange(
                    new Bookmark { PlayListID = id, Stream_id = 1, Stream_type = "live" },
                    new Bookmark { PlayListID = id, Stream_id = 2, Stream_type = "movie" },
                    new Bookmark { PlayListID = id + 1, Stream_id = 3, Stream_type = "live" },
                    new Bookmark { PlayListID = id, Stream_id = 40, Stream_type = "series" });
                db.SaveChanges();
            }
            List<Channels> live = new List<Channels> { new Channels { Stream_id = 1 }, new Channels { Stream_id = 2 }, new Channels { Stream_id = 3 } };
            // The first series has Stream_id 1, which has only a live bookmark, and Series_id 40,
            // which has the series bookmark.
            List<SerieInfo> series = new List<SerieInfo> { new SerieInfo { Stream_id = 1, Series_id = 40 }, new SerieInfo { Series_id = 41 } };

            using DataBaseContext context = new DataBaseContext();
            context.InitBookmarks(id, MediaType.live, live);
            context.InitBookmarks(id, MediaType.series, series);

            // Stream 2 stays unmarked because its bookmark is a movie, stream 3 because its
            // bookmark belongs to another playlist.
            Assert.Equal(new[] { true, false, false }, live.ConvertAll(c => c.IsBookMarked));
            // The first series is marked, so series are matched by Series_id against the
            // bookmark's Stream_id; 41 has no bookmark.
            Assert.Equal(new[] { true, false }, series.ConvertAll(c => c.IsBookMarked));
        }

        [Fact]
        public void GenerateUrlFrom_GivesLiveMovieAndEpisodeAddresses()
        {
            ConnectionInfo c = new ConnectionInfo("http://tv.test:8080", "u", "p");
            // Live streams get .ts whatever their container extension; movies keep theirs, mkv
            // here.
            Assert.Equal("http://tv.test:8080/live/u/p/101.ts", MyHelpers.GenerateUrlFrom(new Channels { Stream_type = "live", Stream_id = 101, Container_extension = "mkv" }, c));
            Assert.Equal("http://tv.test:8080/movie/u/p/201.mkv", MyHelpers.GenerateUrlFrom(new Channels { Stream_type = "movie", Stream_id = 201, Container_extension = "mkv" }, c));
            // Episodes use the /series/ path with the episode's own id and extension.
            Assert.Equal("http://tv.test:8080/series/u/p/11.mp4", MyHelpers.GenerateUrlFrom(new Episode { id = "11", container_extension = "mp4" }, c));
        }

        [Fact]
        public async Task DataService_AsksThePlaylistsServer()
        {
            // The service is given only the playlist id, so it must read server and account from
            // the saved row to reach the fixture's server.
            List<Categories> categories = await new M3uDataService().GetLiveCategoriesItemsAsync(Save(fixture.Server.Url).Id);
            Assert.Contains(categories, c => c.Category_name == "Kids & Family");
        }

        [Fact]
        public void ValidationRules_PassGoodInputAndRefuseOther()
        {
            IsNotNullOrEmptyRule<string> notEmpty = new IsNotNullOrEmptyRule<string>();
            Assert.True(notEmpty.Check("demo"));
            // A string of only whitespace counts as empty.
            Assert.False(notEmpty.Check(" "));
            Assert.False(notEmpty.Check(null));

            IsValidEmailRule<string> email = new IsValidEmailRule<string>();
            Assert.True(email.Check("someone@example.org"));
            Assert.False(email.Check("someone at example.org"));
        }
    }
}
