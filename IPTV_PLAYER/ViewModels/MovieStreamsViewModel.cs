/*
 * Movie streams of a category. Bookmarks are saved under the movie type, so BookmarksViewModel and
 * MyHelpers later build movie URLs with the container extension.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// The movies of a category: LiveStreamsViewModel with movie streams and their info popup.
    /// </summary>
    [QueryProperty(nameof(ID), "id")]
    [QueryProperty(nameof(Cat), "idcat")]
    [QueryProperty(nameof(CatName), "cat")]

    public class MovieStreamsViewModel : LiveStreamsViewModel
    {
        /// <summary>
        /// Also makes the title read, for example, "Action: 40 movie streams".
        /// </summary>
        protected override MediaType Type => MediaType.movie;

        protected override Task<List<Channels>> GetStreamsAsync() => PlayerInfosDataService.GetMovieStreamsByCatAsync(ID, Cat);

        protected override Popup CreateInfoPopup(Channels channel) => new MovieInfo_Popup(ID, channel);
    }
}
