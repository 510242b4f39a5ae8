/*
 * Builds the page from its XAML and calls its view model's OnAppearing each time the page is
 * shown, not only the first time.
 */
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VodCategoriesPage : ContentPage
    {
        /// <summary>
        /// The BindingContext comes from TabbedPlayListPage's XAML, not this constructor.
        /// </summary>
        public VodCategoriesPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // The cast throws when BindingContext is null or not a VodCategoriesViewModel, so the
            // view model must be set before the page appears.
            base.OnAppearing();
            ((VodCategoriesViewModel)BindingContext).OnAppearing();
        }
    }
}
