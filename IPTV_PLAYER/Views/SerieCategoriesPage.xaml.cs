/*
 * Hands each appearance, after base.OnAppearing, to the SerieCategoriesViewModel in its
 * BindingContext; a BindingContext of another type makes the cast throw.
 */
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SerieCategoriesPage : ContentPage
    {
        /// <summary>
        /// The BindingContext comes from TabbedPlayListPage's XAML, not this constructor.
        /// </summary>
        public SerieCategoriesPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((SerieCategoriesViewModel)BindingContext).OnAppearing();
        }
    }
}
