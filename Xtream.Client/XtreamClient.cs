/*
 * Typed wrappers over the Xtream Codes API endpoints. Every public Get method names an API value
 * and an optional parameter. GetAsync turns these into an address through BuildUrl, sends a GET,
 * checks the status and deserializes the body into the requested model. The client keeps no state
 * between calls besides its HttpClient. The ConnectionInfo is passed on each call, so one instance
 * can serve several accounts.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xtream.Client.XtreamConnectionInfo;

namespace Xtream.Client
{
    /// <summary>
    /// Calls the Xtream Codes API. A non-success status throws HttpRequestException, an
    /// unreadable answer JsonException.
    /// </summary>
    public class XtreamClient
    {
        /// <summary>
        /// One HttpClient for every instance built without its own, so connections are reused
        /// rather than opened per client; nothing here disposes it.
        /// </summary>
        static readonly HttpClient sharedHttp = new HttpClient();
        readonly HttpClient http;

        /// <summary>
        /// A caller-supplied HttpClient is used as is and never disposed here, so its lifetime and
        /// settings, such as the timeout, stay with the caller.
        /// </summary>
        public XtreamClient(HttpClient http = null) => this.http = http ?? sharedHttp;

        public Task<PlayerApi> GetUserAndServerInfoAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken = default)
            => GetAsync<PlayerApi>(connectionInfo, XtreamApiEnum.Player_Api, null, cancellationToken);

        public Task<List<Categories>> GetLiveCategoriesAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken = default)
            => GetAsync<List<Categories>>(connectionInfo, XtreamApiEnum.LiveCategories, null, cancellationToken);

        public Task<List<Channels>> GetLiveStreamsByCategoryAsync(ConnectionInfo connectionInfo, string categoryId, CancellationToken cancellationToken = default)
            => GetAsync<List<Channels>>(connectionInfo, XtreamApiEnum.LiveStreamsByCategories, categoryId, cancellationToken);

        public Task<List<Categories>> GetVodCategoriesAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken = default)
            => GetAsync<List<Categories>>(connectionInfo, XtreamApiEnum.VODCategories, null, cancellationToken);

        public Task<List<Channels>> GetVodStreamsByCategoryAsync(ConnectionInfo connectionInfo, string categoryId, CancellationToken cancellationToken = default)
            => GetAsync<List<Channels>>(connectionInfo, XtreamApiEnum.VODStreamsByCategories, categoryId, cancellationToken);

        /// <summary>
        /// The int id is turned into text and then escaped in BuildUrl like any other parameter.
        /// </summary>
        public Task<VodInfo> GetVodInfoAsync(ConnectionInfo connectionInfo, int vodId, CancellationToken cancellationToken = default)
            => GetAsync<VodInfo>(connectionInfo, XtreamApiEnum.Get_Vod_Info, vodId.ToString(), cancellationToken);

        public Task<List<Categories>> GetSeriesCategoriesAsync(ConnectionInfo connectionInfo, CancellationToken cancellationToken = default)
            => GetAsync<List<Categories>>(connectionInfo, XtreamApiEnum.SerieCategories, null, cancellationToken);

        public Task<List<SerieInfo>> GetSeriesByCategoryAsync(ConnectionInfo connectionInfo, string categoryId, CancellationToken cancellationToken = default)
            => GetAsync<List<SerieInfo>>(connectionInfo, XtreamApiEnum.SerieStreamsByCategories, categoryId, cancellationToken);

        public Task<RootSerie> GetSerieInfoAsync(ConnectionInfo connectionInfo, string serieId, CancellationToken cancellationToken = default)
            => GetAsync<RootSerie>(connectionInfo, XtreamApiEnum.EpisodesBySerie, serieId, cancellationToken);

        public Task<Events> GetShortEpgForStreamAsync(ConnectionInfo connectionInfo, int streamId, CancellationToken cancellationToken = default)
            => GetAsync<Events>(connectionInfo, XtreamApiEnum.ShortEpgForStream, streamId.ToString(), cancellationToken);

        /// <summary>
        /// The request address of every API value; username, password and parameter are escaped.
        /// </summary>
        public static string BuildUrl(ConnectionInfo connectionInfo, XtreamApiEnum api, string parameter = null)
        {
            // Escaping keeps reserved characters from breaking the query: a password a&b is sent
            // as a%26b. A null Username or Password makes EscapeDataString throw
            // ArgumentNullException.
            string credentials = $"?username={Uri.EscapeDataString(connectionInfo.Username)}&password={Uri.EscapeDataString(connectionInfo.Password)}";
            string action = connectionInfo.Server + "/player_api.php" + credentials + "&action=";
            // A null parameter becomes empty, so a category call without an id ends in
            // category_id= with no value.
            string p = Uri.EscapeDataString(parameter ?? string.Empty);
            return api switch
            {
                XtreamApiEnum.Player_Api => connectionInfo.Server + "/player_api.php" + credentials,
                XtreamApiEnum.Panel_Api => connectionInfo.Server + "/panel_api.php" + credentials,
                XtreamApiEnum.VODCategories => action + "get_vod_categories",
                XtreamApiEnum.VODStreamsByCategories => action + "get_vod_streams&category_id=" + p,
                XtreamApiEnum.LiveStreams => action + "get_live_streams",
                XtreamApiEnum.LiveStreamsByCategories => action + "get_live_streams&category_id=" + p,
                XtreamApiEnum.LiveCategories => action + "get_live_categories",
                XtreamApiEnum.AllEpg => action + "get_simple_data_table&stream_id=" + p,
                XtreamApiEnum.ShortEpgForStream => action + "get_short_epg&stream_id=" + p,
                XtreamApiEnum.Xmltv => connectionInfo.Server + "/xmltv.php" + credentials,
                XtreamApiEnum.Get_Vod_Info => action + "get_vod_info&vod_id=" + p,
                XtreamApiEnum.SerieCategories => action + "get_series_categories",
                XtreamApiEnum.SerieStreamsByCategories => action + "get_series&category_id=" + p,
                XtreamApiEnum.EpisodesBySerie => action + "get_series_info&series_id=" + p,
                _ => throw new ArgumentOutOfRangeException(nameof(api))
            };
        }

        async Task<T> GetAsync<T>(ConnectionInfo connectionInfo, XtreamApiEnum api, string parameter, CancellationToken cancellationToken)
        {
            // ConfigureAwait(false) lets the continuations run without the caller's
            // synchronization context. The using disposes the response on every path, including
            // failures, which frees its connection.
            using (HttpResponseMessage response = await http.GetAsync(BuildUrl(connectionInfo, api, parameter), cancellationToken).ConfigureAwait(false))
            {
                // Checked before the body is read, so an error page never reaches the
                // deserializer; a cancelled token surfaces instead as an exception from
                // http.GetAsync.
                response.EnsureSuccessStatusCode();
                // The whole body is read into a string first. A JSON null gives null for these
                // reference types, and a shape that does not fit T throws an exception derived
                // from JsonException.
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
