using IPTV_PLAYER.DataBase;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xtream.Client;
using Xtream.Client.XtreamConnectionInfo;

namespace IPTV_PLAYER.Services
{
    /// <summary>
    /// Asks the server of a saved playlist, found by its ID, through the Xtream client.
    /// </summary>
    public class M3uDataService
    {
        static readonly XtreamClient client = new XtreamClient();

        /// <summary>
        /// The server and credentials of the playlist, which also build its stream addresses.
        /// </summary>
        public static ConnectionInfo Connection(int id)
        {
            // A context per call: the view models may run several calls at once.
            using (DataBaseContext db = new DataBaseContext())
            {
                PlayList play_list = db.PlayLists.Find(id);
                return new XtBasicConnectionFactory(play_list.Server, play_list.Username, play_list.Password).Create();
            }
        }

        public Task<PlayerApi> GetPlayerInfoAsync(int id) => client.GetUserAndServerInfoAsync(Connection(id));

        public Task<List<Categories>> GetLiveCategoriesItemsAsync(int id) => client.GetLiveCategoriesAsync(Connection(id));

        public Task<List<Categories>> GetMoviesCategoriesItemsAsync(int id) => client.GetVodCategoriesAsync(Connection(id));

        public Task<List<Categories>> GetSerieCategoriesItemsAsync(int id) => client.GetSeriesCategoriesAsync(Connection(id));

        public Task<List<Channels>> GetLiveStreamsByCatAsync(int id, string cat) => client.GetLiveStreamsByCategoryAsync(Connection(id), cat);

        public Task<List<Channels>> GetMovieStreamsByCatAsync(int id, string cat) => client.GetVodStreamsByCategoryAsync(Connection(id), cat);

        public Task<List<SerieInfo>> GetSerieStreamsByCatAsync(int id, string cat) => client.GetSeriesByCategoryAsync(Connection(id), cat);

        public Task<RootSerie> GetEpisodesBySerieAsync(int id, string serieId) => client.GetSerieInfoAsync(Connection(id), serieId);

        public Task<VodInfo> GetMovieInfoAsync(int id, int vodId) => client.GetVodInfoAsync(Connection(id), vodId);

        public Task<Events> GetEpgAsync(int id, int streamId) => client.GetShortEpgForStreamAsync(Connection(id), streamId);
    }
}
