/*
 * Loads the live categories of one playlist and navigates to a category's stream page. Kind,
 * StreamsPage and GetCategoriesAsync are the virtual hooks a subclass overrides to reuse the same
 * loading, title and navigation for another media type.
 */
using IPTV_PLAYER.Services;
using IPTV_PLAYER.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    public class LiveCategoriesViewModel : BaseViewModel
    {
        /// <summary>
        /// One data service per instance, built in the constructor and used by the hooks.
        /// </summary>
        protected readonly M3uDataService PlayerInfosDataService;
        ObservableCollection<Categories> categories;
        public Command LoadStreamsPageCommand { get; }

        public ObservableCollection<Categories> Categories
        {
            get => categories;
            set => SetProperty(ref categories, value);
        }
        public int ID { get; set; }

        public LiveCategoriesViewModel()
        {
            PlayerInfosDataService = new M3uDataService();
            LoadStreamsPageCommand = new Command<Categories>(LoadStreamsPage);
        }
        protected virtual string Kind => "Live";
        protected virtual string StreamsPage => nameof(LiveStreamsPage);
        protected virtual Task<List<Categories>> GetCategoriesAsync() => PlayerInfosDataService.GetLiveCategoriesItemsAsync(ID);

        /// <summary>
        /// Categories is set only after the fetch succeeds, so a failed load leaves it null and the
        /// next appearance tries again.
        /// </summary>
        public void OnAppearing()
        {
            // Loads once, like VodCategoriesViewModel.
            if (Categories == default)
                LoadStreamInfos();
        }
        public async void LoadStreamInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                List<Categories> items = await GetCategoriesAsync();
                Categories = new ObservableCollection<Categories>(items);
                // For example, 12 categories give "Live Categories: 12 items".
                Title = $"{Kind} Categories: {Categories.Count} items";
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            MainState = LayoutState.Success;
        }

        /// <summary>
        /// Passes id, idcat and cat, the keys the streams view models read through QueryProperty.
        /// For example, a name News &amp; Sport travels as News%20%26%20Sport.
        /// </summary>
        private async void LoadStreamsPage(Categories categorie)
        {
            // Escaped so a name holding & or = stays one parameter; Shell unescapes it.
            await Shell.Current.GoToAsync($"{StreamsPage}?id={ID}&idcat={categorie.Category_id}&cat={Uri.EscapeDataString(categorie.Category_name)}");
        }
    }
}
