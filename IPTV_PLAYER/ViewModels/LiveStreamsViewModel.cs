/*
 * Shows the streams of one category of one playlist. LoadStreamInfos fetches them once and passes
 * them to InitBookmarks; the commands open the player, toggle a bookmark or show an info popup.
 * Type is also the Stream_type saved with each bookmark, which later decides how
 * BookmarksViewModel opens it.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// Filled from the query string like SerieStreamsViewModel; MovieStreamsViewModel changes only
    /// the media type, the streams asked for and the info popup.
    /// </summary>
    [QueryProperty(nameof(ID), "id")]
    [QueryProperty(nameof(Cat), "idcat")]
    [QueryProperty(nameof(CatName), "cat")]

    public class LiveStreamsViewModel : BaseViewModel
    {
        /// <summary>
        /// Each instance has its own data service; subclasses use it in their GetStreamsAsync
        /// overrides.
        /// </summary>
        protected readonly M3uDataService PlayerInfosDataService;
        ObservableCollection<Channels> channels;
        public Command LoadMediaCommand { get; }
        public Command SetBookmarkCommand { get; }
        public Command GetChannelInfosCommand { get; }

        public ObservableCollection<Channels> Channels
        {
            get => channels;
            set => SetProperty(ref channels, value);
        }

        /// <summary>
        /// Cat is the category id as text, passed unchanged to the streams request; CatName only
        /// feeds the title.
        /// </summary>
        public string Cat { get; set; }
        public int ID { get; set; }
        public string CatName { get; set; }

        protected virtual MediaType Type => MediaType.live;

        public LiveStreamsViewModel()
        {
            PlayerInfosDataService = new M3uDataService();
            LoadMediaCommand = new Command<Channels>(LoadMedia);
            SetBookmarkCommand = new Command<Channels>(SetBookmark);
            GetChannelInfosCommand = new Command<Channels>(GetChannelInfos);
        }

        protected virtual Task<List<Channels>> GetStreamsAsync() => PlayerInfosDataService.GetLiveStreamsByCatAsync(ID, Cat);

        /// <summary>
        /// EPG_Popup gets the playlist and the whole channel, and EPGViewModel uses the channel's
        /// Stream_id.
        /// </summary>
        protected virtual Popup CreateInfoPopup(Channels channel) => new EPG_Popup(ID, channel);

        private async void GetChannelInfos(Channels channel)
        {
            await Shell.Current.Navigation.ShowPopupAsync(CreateInfoPopup(channel));
        }

        private async void SetBookmark(Channels channel)
        {
            // Toggles as SerieStreamsViewModel.SetBookmark does, matching the media type too.
            string type = Type.ToString();
            // The lookup matches playlist, stream id and type together, so the same stream id
            // saved under another media type counts as a different bookmark.
            Bookmark bk = db.Bookmarks.FirstOrDefault(o => o.PlayListID == ID && o.Stream_id == channel.Stream_id && o.Stream_type == type);
            if (bk is null)
                db.Bookmarks.Add(new Bookmark
                {
                    PlayListID = ID,
                    Stream_id = channel.Stream_id,
                    Stream_type = type,
                    Name = channel.Name,
                    Stream_icon = channel.Stream_icon,
                    Container_extension = channel.Container_extension
                });
            else
                db.Bookmarks.Remove(bk);
            await db.SaveChangesAsync();
            // The in-memory flag flips only after SaveChangesAsync returns, which keeps it in step
            // with the stored rows.
            channel.IsBookMarked = !channel.IsBookMarked;
        }

        private async void LoadMedia(Channels channel)
        {
            // The stream URL is built from the playlist's server and credentials.
            await Shell.Current.Navigation.PushAsync(new MediPlayerPage(MyHelpers.GenerateUrlFrom(channel, M3uDataService.Connection(ID))));
        }

        public void OnAppearing()
        {
            // Loads once; returning from the player keeps the list and its bookmark flags.
            if (Channels == default)
                LoadStreamInfos();
        }

        public async void LoadStreamInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                Channels = new ObservableCollection<Channels>(await GetStreamsAsync());
                // For example, CatName News with 25 live streams gives "News: 25 live streams".
                Title = $"{CatName}: {Channels.Count} {Type} streams";
                // InitBookmarks receives the same Channels instances the view binds to, together
                // with the playlist and the media type.
                db.InitBookmarks(ID, Type, Channels);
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
