/*
 * Backs the home page: the saved playlists, a command to add one, and a command that opens the
 * tabbed page of the chosen playlist by its Id.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Views;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace IPTV_PLAYER.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        ObservableCollection<PlayList> playLists;
        public ObservableCollection<PlayList> PlayLists
        {
            get => playLists;
            set => SetProperty(ref playLists, value);
        }

        public SettingViewModel Setting { get; } = new SettingViewModel();
        /// <summary>
        /// Null when Application.Current is not the App class.
        /// </summary>
        public string AppVersion => (Application.Current as App)?.AppVersion;
        public Command AddPlayListCommand { get; }
        public Command OpenPlayListCommand { get; }

        public HomeViewModel()
        {
            Title = "PlayLists";
            AddPlayListCommand = new Command(async () => await Shell.Current.GoToAsync(nameof(NewPlayListPage)));
            // Only the playlist's Id travels to TabbedPlayListPage.
            OpenPlayListCommand = new Command<PlayList>(async play_list => await Shell.Current.Navigation.PushAsync(new TabbedPlayListPage(play_list.Id)));
        }

        /// <summary>
        /// Reloads on every appearance, so a playlist added or removed on another page shows.
        /// </summary>
        public void OnAppearing()
        {
            // AsNoTracking reads fresh rows each time without keeping them in the context's change
            // tracker; the query runs synchronously.
            PlayLists = new ObservableCollection<PlayList>(db.PlayLists.AsNoTracking().ToList());
        }
    }
}
