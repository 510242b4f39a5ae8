/*
 * Lists the series of one category in a playlist, marks which are bookmarked, and lets the user
 * toggle a bookmark or open a series' episodes. Shell query parameters set ID, Cat and CatName
 * first, then OnAppearing loads the list once, with MainState reporting Loading, Success or Error.
 * SetBookmark adds or removes a Bookmark row in the shared database context and then flips the
 * item's IsBookMarked flag.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    [QueryProperty(nameof(ID), "id")]
    [QueryProperty(nameof(Cat), "idcat")]
    [QueryProperty(nameof(CatName), "cat")]

    public class SerieStreamsViewModel : BaseViewModel
    {
        string cat;
        int id;
        string catName;
        readonly M3uDataService PlayerInfosDataService;
        ObservableCollection<SerieInfo> serieInfo;
        public Command LoadEpisodesCommand { get; }
        public Command SetBookmarkCommand { get; }

        public Command GetChannelInfosCommand { get; }
        public ObservableCollection<SerieInfo> SerieInfo
        {
            get => serieInfo;
            set => SetProperty(ref serieInfo, value);
        }



        public string Cat { get => cat; set => cat = value; }
        public int ID { get => id; set => id = value; }
        public string CatName { get => catName; set => catName = value; }

        public SerieStreamsViewModel()
        {
            PlayerInfosDataService = new M3uDataService();
            LoadEpisodesCommand = new Command<SerieInfo>(LoadEpisodes);
            SetBookmarkCommand = new Command<SerieInfo>(SetBookmark);
            GetChannelInfosCommand = new Command<SerieInfo>(GetChannelInfos);
        }

        private async void GetChannelInfos(Channels channel)
        {
        }
        private async void SetBookmark(SerieInfo channel)
        {
            try
            {
                // A bookmark is matched on playlist, series id and the "series" type together, so the
                // same series can be bookmarked separately per playlist, apart from a live channel or
                // movie of the same id.
                Bookmark bk = db.Bookmarks.FirstOrDefault(o => (o.PlayListID == ID && o.Stream_id == channel.Series_id && o.Stream_type == "series"));
                if (bk is null)
                {
                    // MediaType.series.ToString() gives "series", the literal the lookup above
                    // filters on. If the two differ, a later toggle finds no match and adds a
                    // duplicate instead of removing it.
                    bk = new Bookmark
                    {
                        PlayListID = ID,
                        Stream_id = channel.Series_id,
                        Stream_type = MediaType.series.ToString(),
                        Name = channel.Name,
                        Stream_icon = channel.Cover,
                        Container_extension = channel.Container_extension

                    };
                    db.Bookmarks.Add(bk);
                }
                else
                {
                    db.Bookmarks.Remove(bk);
                }

                // The flag is flipped only after the save completes, so a failed save leaves the
                // on-screen state unchanged.
                await db.SaveChangesAsync();
                channel.IsBookMarked = !channel.IsBookMarked;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private async void LoadEpisodes(SerieInfo channel)
        {
            // Passes the playlist ID and this series' id as the "id" and "serie_id" query values
            // that SerieEpisodesViewModel reads.
            await Shell.Current.GoToAsync($"{nameof(SerieEpisodesPage)}?id={ID}&serie_id={channel.Series_id}");
        }
        public void OnAppearing()
        {
            // A null collection means nothing has loaded yet or the last attempt failed, so the
            // load runs again.
            if (SerieInfo == default)
                LoadStreamInfos();
        }

        public async void LoadStreamInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                List<SerieInfo> items = await PlayerInfosDataService.GetSerieStreamsByCatAsync(ID, Cat);
                SerieInfo = new ObservableCollection<SerieInfo>(items);
                Title = $"{CatName}: {SerieInfo?.Count} Series";
                // Runs after the collection is built so the bookmark state can be applied to these
                // items; an exception here also ends in the Error state.
                db.InitBookmarks(ID, MediaType.series, SerieInfo);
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
