/*
 * Hands each appearance, after base.OnAppearing, to its LiveCategoriesViewModel. That view model
 * fetches the categories on the first appearance and again after a failed load; a BindingContext
 * of another type makes the cast throw.
 */
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveCategoriesPage : ContentPage
    {
        /// <summary>
        /// The BindingContext comes from TabbedPlayListPage's XAML, not this constructor.
        /// </summary>
        public LiveCategoriesPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((LiveCategoriesViewModel)BindingContext).OnAppearing();
        }
    }
}
