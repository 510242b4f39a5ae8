/*
 * Shows a media player for the URL it is given, which goes to its view model; the page passes its
 * appearing and disappearing events on to that view model and sends messages asking for landscape
 * while shown and portrait when left.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IPTV_PLAYER.ViewModels;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediPlayerPage : ContentPage
    {
        public MediPlayerPage(string url)
        {
            
            InitializeComponent();
            BindingContext = new MediaPlayerElementPageViewModel(url);


        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ((MediaPlayerElementPageViewModel)BindingContext).OnAppearing();
            MessagingCenter.Send<MediPlayerPage>(this, "setLandscape");

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ((MediaPlayerElementPageViewModel)BindingContext).OnDisappearing();
            MessagingCenter.Send<MediPlayerPage>(this, "setPortrait");
        }

       
   
    }
}
