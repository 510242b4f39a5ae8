/*
 * Loads the episodes of one series in a playlist and opens a chosen episode in the media player.
 * Shell navigation fills ID, the playlist key, and Serie_ID from query parameters before
 * OnAppearing calls LoadStreamInfos. LoadStreamInfos moves MainState from Loading to either
 * Success or Error. LoadMediaCommand takes an Episode, reads that playlist's server credentials
 * from the database and pushes a player page for the generated stream URL.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using System;
using System.Collections.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;
using Xtream.Client.XtreamConnectionInfo;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// These keys match the route that SerieStreamsViewModel builds, so both values are set before
    /// the page appears.
    /// </summary>
    [QueryProperty(nameof(ID), "id")]
    [QueryProperty(nameof(Serie_ID), "serie_id")]

    public class SerieEpisodesViewModel : BaseViewModel
    {
        int id;
        readonly M3uDataService PlayerInfosDataService;
        ObservableCollection<Episode> episodes;
        string serie_ID;
        Info info;
        public Command LoadMediaCommand { get; }

        public Command GetChannelInfosCommand { get; }

        public ObservableCollection<Episode> Episodes
        {
            get => episodes;
            set => SetProperty(ref episodes, value);
        }

        public Info Info
        {
            get => info;
            set => SetProperty(ref info, value);
        }

        public int ID { get => id; set => id = value; }
        public string Serie_ID { get => serie_ID; set => serie_ID = value; }

        public SerieEpisodesViewModel()
        {
            PlayerInfosDataService = new M3uDataService();
            LoadMediaCommand = new Command<Episode>(LoadMedia);
        }
        private async void GetChannelInfos(Channels channel)
        {
        }

        /// <summary>
        /// The playlist is looked up again for each episode, so credentials are read from the
        /// database at play time.
        /// </summary>
        private async void LoadMedia(Episode episode)
        {
            PlayList play_list = await db.PlayLists.FindAsync(ID);
            ConnectionInfo connectionInfo = new XtBasicConnectionFactory(play_list.Server, play_list.Username, play_list.Password).Create();
            await Shell.Current.Navigation.PushAsync(new MediPlayerPage(MyHelpers.GenerateUrlFrom(episode, connectionInfo)));
        }

        public void OnAppearing()
        {
            // Episodes stays null after a failed load, so the next appearance retries, while a
            // successful load is never repeated.
            if (Episodes == default)
                LoadStreamInfos();
        }

        public async void LoadStreamInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                // The fetch needs both keys: ID picks the playlist server and Serie_ID picks the
                // series within it.
                RootSerie serie = await PlayerInfosDataService.GetEpisodesBySerieAsync(ID, Serie_ID);
                Info = serie.info;

                // Any null link in serie.episodes.episodes throws and lands in the Error state.
                Episodes = new ObservableCollection<Episode>(serie.episodes.episodes);
                Title = $"{Info.name}: {Episodes?.Count} episodes";
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            // Reached only when every step above succeeded, because the catch returns early.
            MainState = LayoutState.Success;
        }
    }
}
