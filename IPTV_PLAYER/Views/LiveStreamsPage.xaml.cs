using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveStreamsPage : ContentPage
    {
        /// <summary>
        /// The XAML builds the view model, so Shell fills its query properties.
        /// </summary>
        public LiveStreamsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((LiveStreamsViewModel)BindingContext).OnAppearing();
        }
    }
}
