using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieStreamsPage : ContentPage
    {
        /// <summary>
        /// The XAML builds the view model, so Shell fills its query properties.
        /// </summary>
        public MovieStreamsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((MovieStreamsViewModel)BindingContext).OnAppearing();
        }
    }
}
