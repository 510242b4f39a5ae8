/*
 * Passes each appearance, after base.OnAppearing, to the HomeViewModel in its BindingContext,
 * which reloads the playlist list from the database.
 */
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((HomeViewModel)BindingContext).OnAppearing();
        }
    }
}
