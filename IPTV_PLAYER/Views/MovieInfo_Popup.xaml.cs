/*
 * Shows a popup bound to a MovieInfoViewModel built from the given ID and channels, and closes it
 * when the button is clicked.
 */
using Xamarin.CommunityToolkit.UI.Views;
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms.Xaml;
using System;
using IPTV_PLAYER.Models;
using Xtream.Client;

namespace IPTV_PLAYER.Views
{
    public partial class MovieInfo_Popup : Popup
    {
        public MovieInfo_Popup(int ID,Channels channels)
        {
            InitializeComponent();
            BindingContext = new MovieInfoViewModel(ID, channels);
        }

        /// <summary>
        /// Closes the popup with a null result.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e) => Dismiss(null);

    }
}
