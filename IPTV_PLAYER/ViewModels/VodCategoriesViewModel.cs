/*
 * Loads one playlist's movie categories and opens a chosen category's movie list. OnAppearing
 * starts LoadStreamInfos, which fetches categories for ID through M3uDataService, fills the bound
 * collection and title, and moves MainState from Loading to Success or Error.
 * LoadStreamsPageCommand then navigates with the playlist id, category id and name in the query
 * string.
 */
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    public class VodCategoriesViewModel : BaseViewModel
    {
        readonly M3uDataService PlayerInfosDataService;
        ObservableCollection<Categories> categories;
        int id;
        public Command LoadStreamsPageCommand { get; }

        public ObservableCollection<Categories> Categories
        {
            get => categories;
            set => SetProperty(ref categories, value);
        }
        /// <summary>
        /// Playlist key used for the fetch and forwarded as "id"; its setter raises no change
        /// notification.
        /// </summary>
        public int ID { get => id; set => id = value; }

        public VodCategoriesViewModel()
        {
            PlayerInfosDataService = new M3uDataService();
            LoadStreamsPageCommand = new Command<Categories>(LoadStreamsPage);
        }
        public void OnAppearing()
        {
            // Loads once; a non-null collection, even an empty one, prevents refetching.
            if (Categories == default)
                LoadStreamInfos();
        }
        /// <summary>
        /// async void, so failures are caught here and shown as the Error state instead of reaching
        /// the caller.
        /// </summary>
        public async void LoadStreamInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                List<Categories> items = await PlayerInfosDataService.GetMoviesCategoriesItemsAsync(ID);
                Categories = new ObservableCollection<Categories>(items);
                // Count is null-conditional, but the collection is assigned just above, so it
                // always prints a number.
                Title = $"Movies Categories: {categories?.Count} items";
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            MainState = LayoutState.Success;
        }

        /// <summary>
        /// Reads the field id, which holds the same value as ID.
        /// </summary>
        private async void LoadStreamsPage(Categories categorie)
        {
            // Category_name is escaped, so names containing & or = stay one parameter; Shell
            // unescapes it.
            await Shell.Current.GoToAsync($"{nameof(MovieStreamsPage)}?id={id}&idcat={categorie.Category_id}&cat={Uri.EscapeDataString(categorie.Category_name)}");
        }
    }
}
