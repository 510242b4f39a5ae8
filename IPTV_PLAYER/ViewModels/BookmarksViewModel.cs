/*
 * Lists the bookmarks of one playlist, selected by ID, and opens or deletes them. Opening a series
 * goes to its episode page; any other stream goes straight to the player with a URL built by
 * MyHelpers.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    public class BookmarksViewModel : BaseViewModel
    {
        ObservableCollection<Bookmark> bookmarks;
        public Command OpenBookmarkCommand { get; }
        public Command RemoveBookmarkCommand { get; }

        public ObservableCollection<Bookmark> Bookmarks
        {
            get => bookmarks;
            set => SetProperty(ref bookmarks, value);
        }
        public int ID { get; set; }

        public BookmarksViewModel()
        {
            OpenBookmarkCommand = new Command<Bookmark>(OpenBookmark);
            RemoveBookmarkCommand = new Command<Bookmark>(RemoveBookmark);
        }

        /// <summary>
        /// Reloads on every appearance, so bookmarks set in the other tabs show here.
        /// </summary>
        public void OnAppearing() => LoadBookmarks();

        /// <summary>
        /// Replaces Bookmarks with a new collection of this playlist's rows. For example, three
        /// rows give the title "Bookmarks: 3 items"; any exception leaves the Error state.
        /// </summary>
        public async void LoadBookmarks()
        {
            try
            {
                MainState = LayoutState.Loading;
                Bookmarks = new ObservableCollection<Bookmark>(await db.Bookmarks.Where(o => o.PlayListID == ID).ToListAsync());
                Title = $"Bookmarks: {Bookmarks.Count} items";
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            MainState = LayoutState.Success;
        }

        /// <summary>
        /// Stream_type holds the MediaType name that the streams pages stored, so comparing it with
        /// MediaType.series.ToString() matches what was saved.
        /// </summary>
        private async void OpenBookmark(Bookmark bk)
        {
            // A series opens its episodes, as SerieStreamsViewModel.LoadEpisodes does.
            if (bk.Stream_type == MediaType.series.ToString())
            {
                await Shell.Current.GoToAsync($"{nameof(SerieEpisodesPage)}?id={ID}&serie_id={bk.Stream_id}");
                return;
            }
            // The rebuilt Channels carries what GenerateUrlFrom reads. A movie gets its
            // Container_extension; a live stream with id 42 gives
            // Server/live/Username/Password/42.ts.
            Channels channel = new Channels { Stream_id = bk.Stream_id, Stream_type = bk.Stream_type, Name = bk.Name, Container_extension = bk.Container_extension };
            await Shell.Current.Navigation.PushAsync(new MediPlayerPage(MyHelpers.GenerateUrlFrom(channel, M3uDataService.Connection(ID))));
        }

        /// <summary>
        /// Expects a row from Bookmarks, which this view model's own context loaded and therefore
        /// tracks, so Remove deletes it on SaveChangesAsync.
        /// </summary>
        private async void RemoveBookmark(Bookmark bk)
        {
            db.Bookmarks.Remove(bk);
            await db.SaveChangesAsync();
            // Reloaded, so the title counts what is left.
            LoadBookmarks();
        }
    }
}
