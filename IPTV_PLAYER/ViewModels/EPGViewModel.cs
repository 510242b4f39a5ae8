/*
 * Fetches a live channel's EPG listings through M3uDataService for one playlist and exposes them
 * with the Loading, Success or Error state.
 */
using IPTV_PLAYER.Services;
using System;
using System.Collections.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xtream.Client;
using static Xtream.Client.Events;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// The short EPG of a live channel for EPG_Popup, asked for as soon as the popup is built.
    /// </summary>
    public class EPGViewModel : BaseViewModel
    {
        ObservableCollection<EpgListing> epgInfos;

        public ObservableCollection<EpgListing> EpgInfos
        {
            get => epgInfos;
            set => SetProperty(ref epgInfos, value);
        }

        /// <summary>
        /// The constructor starts the async load without awaiting it, so it returns at once with
        /// EpgInfos still null and MainState Loading.
        /// </summary>
        public EPGViewModel(int ID, Channels channel)
        {
            LoadEpg(ID, channel);
        }

        async void LoadEpg(int ID, Channels channel)
        {
            try
            {
                MainState = LayoutState.Loading;
                Events events = await new M3uDataService().GetEpgAsync(ID, channel.Stream_id);
                // A null epg_listings makes the ObservableCollection constructor throw, which
                // lands in Error.
                EpgInfos = new ObservableCollection<EpgListing>(events.epg_listings);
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
