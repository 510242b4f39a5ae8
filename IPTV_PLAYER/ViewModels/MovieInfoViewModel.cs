/*
 * Fetches one movie's VOD details for a playlist and exposes their info part as MovieInfos, moving
 * MainState from Loading to Success or Error.
 */
using IPTV_PLAYER.Services;
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// A movie's details for MovieInfo_Popup, asked for as soon as the popup is built.
    /// </summary>
    public class MovieInfoViewModel : BaseViewModel
    {
        MovieInfo movieInfos;

        public MovieInfo MovieInfos
        {
            get => movieInfos;
            set => SetProperty(ref movieInfos, value);
        }

        /// <summary>
        /// Starts the load without awaiting it, so MovieInfos stays null until the answer arrives.
        /// </summary>
        public MovieInfoViewModel(int ID, Channels channel)
        {
            LoadInfos(ID, channel);
        }

        async void LoadInfos(int ID, Channels channel)
        {
            try
            {
                MainState = LayoutState.Loading;
                VodInfo vodInfo = await new M3uDataService().GetMovieInfoAsync(ID, channel.Stream_id);
                // Only the info part of the answer is kept; a null VodInfo throws here and ends in
                // Error.
                MovieInfos = vodInfo.info;
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            MainState = LayoutState.Success;
        }
    }
}
