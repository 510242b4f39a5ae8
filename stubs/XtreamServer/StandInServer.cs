// Stand-in for an Xtream Codes server: answers player_api.php and the /live/, /movie/ and /series/
// stream paths from data.json beside the assembly; every stream serves the sample.ts clip.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace XtreamServer
{
    public class StandInServer : IDisposable
    {
        static readonly string Dir = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
        static readonly JsonSerializerOptions JsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly HttpListener listener = new();
        readonly Uri uri;
        readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(Dir, "data.json")));
        readonly byte[] clip = File.ReadAllBytes(Path.Combine(Dir, "sample.ts"));

        public StandInServer(string url)
        {
            uri = new Uri(url.TrimEnd('/') + "/");
            listener.Prefixes.Add(uri.ToString());
        }

        /// <summary>The address it listens on, without trailing '/'.</summary>
        public string Url => uri.ToString().TrimEnd('/');

        public void Start()
        {
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await listener.GetContextAsync(); } catch { return; }
                    _ = Task.Run(() => Handle(ctx));
                }
            });
        }

        public void Dispose() => listener.Close();

        async Task Handle(HttpListenerContext ctx)
        {
            HttpListenerResponse res = ctx.Response;
            try
            {
                string[] parts = ctx.Request.Url.AbsolutePath.Substring(uri.AbsolutePath.Length).Split('/');
                if (parts.Length == 1 && parts[0] == "player_api.php")
                {
                    byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(PlayerApi(ctx.Request.QueryString), JsonOptions));
                    res.ContentType = "application/json";
                    res.ContentLength64 = body.Length;
                    await res.OutputStream.WriteAsync(body);
                }
                else if (parts.Length == 4 && parts[0] is "live" or "movie" or "series")
                    await Stream(ctx.Request, res, parts);
                else
                    res.StatusCode = 404;
            }
            catch (Exception)
            {
                try { res.StatusCode = 500; } catch { } // the client went away mid-stream
            }
            finally
            {
                try { res.Close(); } catch { }
            }
        }

        JsonArray Items(string key) => data[key].AsArray();

        JsonNode Account(string username, string password) =>
            Items("accounts").FirstOrDefault(a => (string)a["username"] == username && (string)a["password"] == password);

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static string Time(long unix) => DateTimeOffset.FromUnixTimeSeconds(unix).ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>Items of a list with their 1-based position in the whole list, filtered by category when given.</summary>
        IEnumerable<object> List(string key, string categoryId, Func<JsonNode, int, object> map) =>
            Items(key).Select((n, i) => (n, i)).Where(x => categoryId == null || (string)x.n["category_id"] == categoryId).Select(x => map(x.n, x.i + 1));

        JsonNode Find(string key, string idName, string id) => Items(key).FirstOrDefault(n => n[idName].ToString() == id);

        object PlayerApi(NameValueCollection q)
        {
            JsonNode a = Account(q["username"], q["password"]);
            if (a == null)
                return new { user_info = new { auth = 0 } };
            string cat = q["category_id"];
            switch (q["action"])
            {
                case null:
                    long now = Now;
                    // Here active_cons, https_port and rtmp_port are always "0" and timezone is
                    // always UTC. A real Xtream Codes server reports actual values for these.
                    return new
                    {
                        user_info = new
                        {
                            username = a["username"], password = a["password"], message = data["message"], auth = 1,
                            status = (long)a["exp_date"] < now ? "Expired" : "Active",
                            exp_date = a["exp_date"].ToString(), is_trial = a["is_trial"].ToString(), active_cons = "0",
                            created_at = a["created_at"].ToString(), max_connections = a["max_connections"].ToString(),
                            allowed_output_formats = a["allowed_output_formats"]
                        },
                        server_info = new
                        {
                            url = uri.Host, port = uri.Port.ToString(), https_port = "0", server_protocol = uri.Scheme, rtmp_port = "0",
                            timezone = "UTC", timestamp_now = now, time_now = Time(now)
                        }
                    };
                case "get_live_categories": return Items("live_categories");
                case "get_vod_categories": return Items("vod_categories");
                case "get_series_categories": return Items("series_categories");
                case "get_live_streams":
                    return List("live", cat, (c, num) => new
                    {
                        num, name = c["name"], stream_type = "live", stream_id = c["stream_id"], stream_icon = c["stream_icon"],
                        epg_channel_id = c["epg_channel_id"], category_id = c["category_id"]
                    });
                case "get_vod_streams":
                    return List("movies", cat, (m, num) => new
                    {
                        num, name = m["name"], stream_type = "movie", stream_id = m["stream_id"], stream_icon = m["stream_icon"],
                        rating = m["rating"], category_id = m["category_id"], container_extension = m["container_extension"]
                    });
                case "get_series":
                    return List("series", cat, (s, num) => new
                    {
                        num, name = s["name"], series_id = s["series_id"], cover = s["cover"], plot = s["plot"], cast = s["cast"],
                        director = s["director"], genre = s["genre"], releaseDate = s["releaseDate"], rating = s["rating"], category_id = s["category_id"]
                    });
                case "get_vod_info":
                    JsonNode m = Find("movies", "stream_id", q["vod_id"]);
                    if (m == null)
                        return new { };
                    return new
                    {
                        info = new
                        {
                            movie_image = m["stream_icon"], name = m["name"], genre = m["genre"], duration = m["duration"],
                            duration_secs = (int)TimeSpan.Parse((string)m["duration"]).TotalSeconds, director = m["director"],
                            actors = m["actors"], description = m["description"], plot = m["description"], releasedate = m["releasedate"], rating = m["rating"]
                        },
                        movie_data = new { stream_id = m["stream_id"], name = m["name"], container_extension = m["container_extension"], category_id = m["category_id"] }
                    };
                case "get_series_info":
                    JsonNode s = Find("series", "series_id", q["series_id"]);
                    if (s == null)
                        return new { };
                    JsonArray seasons = s["seasons"].AsArray();
                    return new
                    {
                        seasons = seasons.Select((e, i) => new { season_number = i + 1, name = $"Season {i + 1}", episode_count = e.AsArray().Count.ToString(), cover = s["cover"] }),
                        info = new
                        {
                            name = s["name"], cover = s["cover"], plot = s["plot"], cast = s["cast"], director = s["director"], genre = s["genre"],
                            releaseDate = s["releaseDate"], rating = s["rating"], category_id = s["category_id"]
                        },
                        episodes = seasons.Select((e, i) => (season: i + 1, e)).ToDictionary(x => x.season.ToString(), x => x.e.AsArray().Select((ep, j) => new
                        {
                            id = ep["id"].ToString(), episode_num = j + 1, title = $"{s["name"]} - S{x.season:00}E{j + 1:00} - {ep["title"]}",
                            container_extension = s["container_extension"], season = x.season, info = new { movie_image = s["cover"] }
                        }))
                    };
                case "get_short_epg":
                    return new { epg_listings = Listings(q["stream_id"], Now, long.MaxValue).Take(int.TryParse(q["limit"], out int limit) ? limit : 4) };
                case "get_simple_data_table":
                    long day = Now - Now % 86400;
                    return new { epg_listings = Listings(q["stream_id"], day, day + 86400) };
                default:
                    return new object[0];
            }
        }

        /// <summary>
        /// The channel's programmes running between <paramref name="from"/> and <paramref name="to"/>: its schedule
        /// repeats back to back, counted from the Unix epoch.
        /// </summary>
        IEnumerable<object> Listings(string streamId, long from, long to)
        {
            JsonNode c = Find("live", "stream_id", streamId);
            if (c == null)
                yield break;
            JsonArray schedule = c["schedule"].AsArray();
            long cycle = schedule.Sum(p => (long)p["minutes"] * 60), now = Now;
            long start = from - from % cycle;
            for (int i = 0; ; i = (i + 1) % schedule.Count)
            {
                JsonNode p = schedule[i];
                long end = start + (long)p["minutes"] * 60;
                if (start >= to)
                    yield break;
                if (end > from)
                    yield return new
                    {
                        id = (start / 60 * 1000 + (long)c["stream_id"]).ToString(), epg_id = "1",
                        title = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)p["title"])), lang = "en",
                        start = Time(start), end = Time(end),
                        description = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)p["description"])),
                        channel_id = c["epg_channel_id"], start_timestamp = start.ToString(), stop_timestamp = end.ToString(),
                        now_playing = start <= now && now < end ? 1 : 0, has_archive = 0
                    };
                start = end;
            }
        }

        async Task Stream(HttpListenerRequest req, HttpListenerResponse res, string[] p)
        {
            JsonNode a = Account(p[1], p[2]);
            string id = Path.GetFileNameWithoutExtension(p[3]);
            // Only the credentials and the expiry date are checked before streaming.
            // max_connections is reported but never enforced here, unlike a real Xtream Codes
            // server, which limits each account's concurrent streams.
            if (a == null || (long)a["exp_date"] < Now)
            {
                res.StatusCode = 401;
                return;
            }
            bool found = p[0] switch
            {
                "live" => Find("live", "stream_id", id) != null,
                "movie" => Find("movies", "stream_id", id) != null,
                _ => Items("series").Any(s => s["seasons"].AsArray().Any(e => e.AsArray().Any(ep => ep["id"].ToString() == id)))
            };
            if (!found)
            {
                res.StatusCode = 404;
                return;
            }
            long length = clip.Length, first = 0, last = length - 1;
            res.ContentType = "video/mp2t";
            res.AddHeader("Accept-Ranges", "bytes");
            string range = req.Headers["Range"];
            if (range != null && range.StartsWith("bytes="))
            {
                // Only the first of several comma-separated ranges is served, as a single 206
                // body. HTTP also allows answering every range in one multipart reply.
                string[] r = range.Substring(6).Split(',')[0].Split('-');
                if (r[0] == "")
                    first = Math.Max(0, length - long.Parse(r[1]));
                else
                {
                    first = long.Parse(r[0]);
                    if (r[1] != "")
                        last = Math.Min(long.Parse(r[1]), last);
                }
                if (first > last)
                {
                    res.StatusCode = 416;
                    res.AddHeader("Content-Range", $"bytes */{length}");
                    return;
                }
                res.StatusCode = 206;
                res.AddHeader("Content-Range", $"bytes {first}-{last}/{length}");
            }
            res.ContentLength64 = last - first + 1;
            if (req.HttpMethod != "HEAD")
                await res.OutputStream.WriteAsync(clip, (int)first, (int)(last - first + 1));
        }
    }
}
