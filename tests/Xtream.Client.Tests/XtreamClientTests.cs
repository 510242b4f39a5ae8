/*
 * Checks XtreamClient against an HttpMessageHandler that answers canned JSON per API action: each
 * client call's parsing, exceptions on an error status or an unreadable body, the address built
 * for each XtreamApiEnum value, and how ConnectionInfo and the two connection factories read
 * server input. The canned JSON gives the same fields sometimes as quoted strings and sometimes as
 * bare numbers, and the assertions require both forms to be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xtream.Client.XtreamConnectionInfo;
using Xunit;
using static Xtream.Client.XtreamApiEnum;

namespace Xtream.Client.Tests;

public class XtreamClientTests
{
    // Answers JSON by what follows "&action=" ("" for none); other addresses fail.
    class FakeServer : HttpMessageHandler
    {
        /// <summary>
        /// Status and Body are set per test; Body, when set, replaces every entry of Answers.
        /// </summary>
        public HttpStatusCode Status = HttpStatusCode.OK;
        public string Body;
        public Dictionary<string, string> Answers = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            string url = request.RequestUri.OriginalString;
            // Every request must go to the player API with the demo account; any other address
            // fails the test.
            Assert.StartsWith("http://tv.test/player_api.php?username=demo&password=demo", url);
            // Everything after "&action=" (8 characters) is the key, so
            // "...&action=get_vod_info&vod_id=21" looks up "get_vod_info&vod_id=21"; with no
            // action the key is "", and a key missing from Answers throws.
            string action = url.Contains("&action=") ? url.Substring(url.IndexOf("&action=") + 8) : "";
            return Task.FromResult(new HttpResponseMessage(Status) { Content = new StringContent(Body ?? Answers[action]) });
        }
    }

    static readonly ConnectionInfo Demo = new ConnectionInfo("http://tv.test", "demo", "demo");

    [Fact]
    public async Task Every_call_reads_its_answer()
    {
        // Read once so the second EPG listing spans the moment the test runs.
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var fake = new FakeServer { Answers = {
            [""] = """{"user_info":{"auth":1,"status":"Active","exp_date":"1999999999","allowed_output_formats":["m3u8","ts"]},"server_info":{"url":"tv.test","port":"80","timestamp_now":1700000000}}""",
            ["get_live_categories"] = """[{"category_id":"1","category_name":"News","parent_id":0}]""",
            ["get_vod_categories"] = """[{"category_id":2,"category_name":"Films","parent_id":"0"}]""",
            ["get_series_categories"] = """[{"category_id":"3","category_name":"Drama","parent_id":0}]""",
            ["get_live_streams&category_id=1"] = """[{"num":1,"name":"Info","stream_type":"live","stream_id":"7","epg_channel_id":"info24","category_id":"1"}]""",
            ["get_vod_streams&category_id=2"] = """[{"num":"1","stream_type":"movie","stream_id":21,"rating":7.5,"container_extension":"mp4","category_id":2}]""",
            ["get_series&category_id=3"] = """[{"num":1,"name":"Show","series_id":"5","cover":"c.jpg","releaseDate":"2020","category_id":"3"}]""",
            ["get_vod_info&vod_id=21"] = """{"info":{"movie_image":"m.jpg","duration":"01:30:00","actors":"A","description":"Desc"},"movie_data":{"stream_id":"21","container_extension":"mkv"}}""",
            ["get_series_info&series_id=5"] = """{"seasons":[],"info":{"name":"Show"},"episodes":{"2":[{"id":"21","episode_num":1,"season":2,"info":{}}],"1":[{"id":"11","episode_num":"1","season":"1"},{"id":"12","episode_num":2,"season":1}]}}""",
            ["get_short_epg&stream_id=7"] = $$"""{"epg_listings":[{"title":"Q2Fmw6kgbmV3cw==","description":"SGVhZGxpbmVz","start_timestamp":"1700000000","stop_timestamp":1700003600},{"title":"","description":"","start_timestamp":{{now - 60}},"stop_timestamp":"{{now + 60}}"}]}""" } };
        var client = new XtreamClient(new HttpClient(fake));

        PlayerApi player = await client.GetUserAndServerInfoAsync(Demo);
        Assert.Equal((1, "Active", "80", 1700000000L, "ts"), (player.user_info.auth, player.user_info.status, player.server_info.port, player.server_info.timestamp_now, player.user_info.allowed_output_formats[1]));
        // Each list holds one category; parent ids given as 0 and as "0" read the same.
        Assert.Equal(new[] { "News0", "Films0", "Drama0" }, new[] { await client.GetLiveCategoriesAsync(Demo), await client.GetVodCategoriesAsync(Demo), await client.GetSeriesCategoriesAsync(Demo) }.Select(c => c.Single().Category_name + c.Single().Parent_id));

        Channels live = (await client.GetLiveStreamsByCategoryAsync(Demo, "1")).Single(), movie = (await client.GetVodStreamsByCategoryAsync(Demo, "2")).Single();
        Assert.Equal((7, "live", "info24"), (live.Stream_id, live.Stream_type, live.Epg_channel_id));
        // Stream id 21 and num "1" are read as numbers, while rating 7.5 and category 2 are read
        // as the strings "7.5" and "2".
        Assert.Equal((21, 1, "mp4", "7.5", "2"), (movie.Stream_id, movie.Num, movie.Container_extension, movie.Rating, movie.Category_id));
        SerieInfo serie = (await client.GetSeriesByCategoryAsync(Demo, "3")).Single();
        Assert.Equal((5, "Show", "c.jpg", "2020"), (serie.Series_id, serie.Name, serie.Cover, serie.ReleaseDate));

        VodInfo vod = await client.GetVodInfoAsync(Demo, 21);
        // The container extension comes from movie_data (mkv), not from the stream list's mp4.
        Assert.Equal(("m.jpg", "01:30:00", "A", "Desc", 21, "mkv"), (vod.info.movie_image, vod.info.duration, vod.info.actors, vod.info.description, vod.movie_data.stream_id, vod.movie_data.container_extension));

        // Flattened in season order, whatever the object's order.
        RootSerie root = await client.GetSerieInfoAsync(Demo, "5");
        // Season "2" comes first in the JSON and episode numbers are mixed strings and numbers,
        // yet episodes come out ordered by season.
        Assert.Equal(new[] { "Show", "11/1/1", "12/1/2", "21/2/1" }, root.episodes.episodes.Select(e => $"{e.id}/{e.season}/{e.episode_num}").Prepend(root.info.name));

        List<Events.EpgListing> epg = (await client.GetShortEpgForStreamAsync(Demo, 7)).epg_listings;
        // The first listing's title and description come back in the decoded form shown; only the
        // listing spanning now is marked now playing.
        Assert.Equal(("Café news", "Headlines", false, true), (epg[0].Title, epg[0].Description, epg[0].NowPlaying, epg[1].NowPlaying));
        // Unix seconds become local times; start 1700000000 and stop 1700003600 are one hour
        // apart.
        Assert.Equal((DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime, TimeSpan.FromHours(1)), (epg[0].StartLocalTime, epg[0].EndLocalTime - epg[0].StartLocalTime));
    }

    [Fact]
    public async Task Error_status_and_unreadable_answer_throw()
    {
        var fake = new FakeServer { Status = HttpStatusCode.InternalServerError, Body = "[]" };
        var client = new XtreamClient(new HttpClient(fake));
        // A 500 status throws HttpRequestException even though its body would parse.
        await Assert.ThrowsAsync<HttpRequestException>(() => client.GetLiveCategoriesAsync(Demo));
        (fake.Status, fake.Body) = (HttpStatusCode.OK, "<html>");
        // ThrowsAnyAsync also accepts types derived from JsonException.
        await Assert.ThrowsAnyAsync<JsonException>(() => client.GetLiveCategoriesAsync(Demo));
    }

    [Theory]
    [InlineData(Player_Api, "player_api.php?U")]
    [InlineData(Panel_Api, "panel_api.php?U")]
    [InlineData(Xmltv, "xmltv.php?U")]
    [InlineData(VODCategories, "Aget_vod_categories")]
    [InlineData(VODStreamsByCategories, "Aget_vod_streams&category_id=P")]
    [InlineData(LiveStreams, "Aget_live_streams")]
    [InlineData(LiveStreamsByCategories, "Aget_live_streams&category_id=P")]
    [InlineData(LiveCategories, "Aget_live_categories")]
    [InlineData(AllEpg, "Aget_simple_data_table&stream_id=P")]
    [InlineData(ShortEpgForStream, "Aget_short_epg&stream_id=P")]
    [InlineData(Get_Vod_Info, "Aget_vod_info&vod_id=P")]
    [InlineData(SerieCategories, "Aget_series_categories")]
    [InlineData(SerieStreamsByCategories, "Aget_series&category_id=P")]
    [InlineData(EpisodesBySerie, "Aget_series_info&series_id=P")]
    public void Every_api_value_has_its_escaped_address(XtreamApiEnum api, string expected)
    {
        // The space, ampersand and slash in user, password and parameter make the escaping
        // visible.
        string url = XtreamClient.BuildUrl(new ConnectionInfo("http://tv.test", "a b", "p&w"), api, "x/y");
        // The shorthand expands A first, since its text holds U: "Aget_vod_info&vod_id=P" becomes
        // "player_api.php?username=a%20b&password=p%26w&action=get_vod_info&vod_id=x%2Fy".
        Assert.Equal("http://tv.test/" + expected.Replace("A", "player_api.php?U&action=").Replace("U", "username=a%20b&password=p%26w").Replace("=P", "=x%2Fy"), url);
    }

    [Fact]
    public void Server_typed_as_host_port_is_read_as_http_url()
    {
        Assert.Equal("http://tv.test:8080", new ConnectionInfo("tv.test:8080/", "u", "p").Server);
        Assert.Equal("https://tv.test", new ConnectionInfo("https://tv.test/", "u", "p").Server);
    }

    [Fact]
    public void Factories_read_input_and_refuse_missing_parts()
    {
        // An empty server is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => new XtBasicConnectionFactory("", "u", "p").Create());
        ConnectionInfo m3u = new XtM3uConnectionFactory("http://tv.test:8080/get.php?username=de%20mo&password=pw&type=m3u_plus&output=ts").Create();
        // The M3U address gives the server with its port and the user with its escape undone.
        Assert.Equal(("http://tv.test:8080", "de mo", "pw"), (m3u.Server, m3u.Username, m3u.Password));
        // An M3U address without a password is refused.
        Assert.Throws<ArgumentException>(() => new XtM3uConnectionFactory("http://tv.test:8080/get.php?username=demo&type=m3u_plus").Create());
    }
}
