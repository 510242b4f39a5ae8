/*
 * Plain data types that Newtonsoft fills from the Xtream Codes API answers, plus a few computed
 * views over them. Channels also serves as a bindable item: its IsBookMarked flag raises
 * PropertyChanged, and SerieInfo inherits both the stream fields and that flag. SerieEpisodes
 * flattens the per-season map of a series into one list. EpgListing turns base64 text and Unix
 * seconds into readable strings and local times. Newtonsoft matches properties to JSON keys by
 * name, ignoring case, so renaming a property changes which key fills it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Xtream.Client
{
    // Answers of the Xtream Codes API. Servers send numbers as strings or as numbers; Newtonsoft
    // reads either into the int, long and string properties below.

    public class Categories
    {
        public string Category_id { get; set; }
        public string Category_name { get; set; }
        /// <summary>
        /// Parent_id is an int, so a quoted number such as "0" is converted, while a non-numeric
        /// string fails the whole deserialization.
        /// </summary>
        public int Parent_id { get; set; }
    }

    /// <summary>
    /// A live or movie stream (Stream_type "live" or "movie").
    /// </summary>
    public class Channels : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field of IsBookMarked; it is false until something sets it.
        /// </summary>
        bool isBookMarked;

        public int Num { get; set; }
        public string Name { get; set; }
        public string Stream_type { get; set; }
        public int Stream_id { get; set; }
        public string Stream_icon { get; set; }
        public string Epg_channel_id { get; set; }
        public string Category_id { get; set; }
        public string Container_extension { get; set; }
        public string Rating { get; set; }

        public bool IsBookMarked
        {
            get => isBookMarked;
            // The event is raised on every set, even when the value does not change, so listeners
            // can get repeated notifications for the same state.
            set
            {
                isBookMarked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsBookMarked)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Series rows reuse every stream field of Channels, including the bookmark flag and its event,
    /// and add the descriptive fields of a series.
    /// </summary>
    public class SerieInfo : Channels
    {
        public int Series_id { get; set; }
        public string Cover { get; set; }
        public string Plot { get; set; }
        public string Cast { get; set; }
        public string Director { get; set; }
        public string Genre { get; set; }
        public string ReleaseDate { get; set; }
    }

    /// <summary>
    /// The get_series_info answer.
    /// </summary>
    public class RootSerie
    {
        public Info info { get; set; }
        /// <summary>
        /// Deserialized as SerieEpisodes, a dictionary, so each season key of the JSON object
        /// becomes one entry holding that season's episode list.
        /// </summary>
        public SerieEpisodes episodes { get; set; }
    }

    public class Info
    {
        public string name { get; set; }
        public string cover { get; set; }
        public string plot { get; set; }
        public string cast { get; set; }
        public string director { get; set; }
        public string genre { get; set; }
        public string releaseDate { get; set; }
        public string rating { get; set; }
    }

    /// <summary>
    /// The JSON "episodes" object, season number -> episodes of that season.
    /// </summary>
    public class SerieEpisodes : Dictionary<string, List<Episode>>
    {
        /// <summary>
        /// Every episode of every season, in season order.
        /// </summary>
        public List<Episode> episodes => Values.SelectMany(s => s).OrderBy(e => e.season).ToList();
    }

    /// <summary>
    /// The flattened list of SerieEpisodes sorts on season; OrderBy is stable, so episodes of one
    /// season keep the order of their list.
    /// </summary>
    public class Episode
    {
        public string id { get; set; }
        public string title { get; set; }
        public int episode_num { get; set; }
        public int season { get; set; }
        public string container_extension { get; set; }
    }

    /// <summary>
    /// The short EPG answer of a stream.
    /// </summary>
    public class Events
    {
        /// <summary>
        /// Stays null when the answer has no epg_listings key, so callers must check it before
        /// enumerating.
        /// </summary>
        public List<EpgListing> epg_listings { get; set; }

        public class EpgListing
        {
            public string title { get; set; }
            public string description { get; set; }
            /// <summary>
            /// start and end are kept as sent; the local-time properties below are computed from
            /// the timestamps instead.
            /// </summary>
            public string start { get; set; }
            public string end { get; set; }
            /// <summary>
            /// Seconds since the Unix epoch in UTC; zero, the default when the key is missing, maps
            /// to the epoch start itself.
            /// </summary>
            public long start_timestamp { get; set; }
            public long stop_timestamp { get; set; }
            public string epg_id { get; set; }
            public string channel_id { get; set; }

            // title and description come base64 encoded.
            [JsonIgnore] public string Title => Encoding.UTF8.GetString(Convert.FromBase64String(title));
            /// <summary>
            /// Like Title, reading this throws FormatException when the text is not valid base64
            /// and ArgumentNullException when it is null. These getters are JsonIgnore, so
            /// serializing the object again writes only the raw fields.
            /// </summary>
            [JsonIgnore] public string Description => Encoding.UTF8.GetString(Convert.FromBase64String(description));
            /// <summary>
            /// Converted to the machine's local zone on every read; FromUnixTimeSeconds throws
            /// ArgumentOutOfRangeException for values outside DateTimeOffset's range.
            /// </summary>
            [JsonIgnore] public DateTime StartLocalTime => DateTimeOffset.FromUnixTimeSeconds(start_timestamp).LocalDateTime;
            [JsonIgnore] public DateTime EndLocalTime => DateTimeOffset.FromUnixTimeSeconds(stop_timestamp).LocalDateTime;
            /// <summary>
            /// Start is inclusive and end exclusive: for a 20:00 to 21:00 listing this is true at
            /// 20:00 and false at 21:00. DateTime.Now is read twice and both timestamps are
            /// converted again on every call.
            /// </summary>
            [JsonIgnore] public bool NowPlaying => DateTime.Now >= StartLocalTime && DateTime.Now < EndLocalTime;
        }
    }

    /// <summary>
    /// The get_vod_info answer.
    /// </summary>
    public class VodInfo
    {
        public MovieInfo info { get; set; }
        public MovieData movie_data { get; set; }
    }

    public class MovieInfo
    {
        public string movie_image { get; set; }
        public string name { get; set; }
        public string genre { get; set; }
        /// <summary>
        /// duration stays the server's text; nothing here parses it.
        /// </summary>
        public string duration { get; set; }
        public string director { get; set; }
        public string actors { get; set; }
        public string description { get; set; }
        public string plot { get; set; }
        public string releasedate { get; set; }
        public string rating { get; set; }
    }

    public class MovieData
    {
        public int stream_id { get; set; }
        public string name { get; set; }
        public string container_extension { get; set; }
        public string category_id { get; set; }
    }

    /// <summary>
    /// The player_api.php answer: the account and the server.
    /// </summary>
    public class PlayerApi
    {
        public UserInfo user_info { get; set; }
        public ServerInfo server_info { get; set; }
    }

    public class UserInfo
    {
        public string username { get; set; }
        public string password { get; set; }
        public string message { get; set; }
        /// <summary>
        /// auth is the only numeric field; the rest, including exp_date and the connection counts,
        /// stay strings as received.
        /// </summary>
        public int auth { get; set; }
        public string status { get; set; }
        public string exp_date { get; set; }
        public string is_trial { get; set; }
        public string active_cons { get; set; }
        public string created_at { get; set; }
        public string max_connections { get; set; }
        public List<string> allowed_output_formats { get; set; }
    }

    public class ServerInfo
    {
        public string url { get; set; }
        public string port { get; set; }
        public string https_port { get; set; }
        public string server_protocol { get; set; }
        public string rtmp_port { get; set; }
        public string timezone { get; set; }
        /// <summary>
        /// timestamp_now is read as a number, while time_now keeps the server's text form.
        /// </summary>
        public long timestamp_now { get; set; }
        public string time_now { get; set; }
    }
}
