/*
 * Common base of the view models: each instance opens its own DataBaseContext. Title, IsBusy and
 * MainState go through SetProperty, so bound views hear each change.
 */
using IPTV_PLAYER.DataBase;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;

namespace IPTV_PLAYER.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        protected DataBaseContext db = new DataBaseContext();

        bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        string title = string.Empty;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        /// <summary>
        /// Subclasses move MainState from Loading to Success or Error around each load.
        /// </summary>
        LayoutState mainState;
        public LayoutState MainState
        {
            get => mainState;
            set => SetProperty(ref mainState, value);
        }
    }
}
