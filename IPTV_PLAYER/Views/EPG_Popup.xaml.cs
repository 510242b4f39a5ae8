/*
 * Shows a popup whose bindings come from an EPGViewModel built from the given ID and channels, and
 * closes it when its button is clicked.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;

using IPTV_PLAYER.ViewModels;

using Xtream.Client;
using IPTV_PLAYER.Models;

using static Xtream.Client.Events;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EPG_Popup : Popup
    {
        public EPG_Popup(int ID,Channels channels)
        {
            InitializeComponent();

            // Set after InitializeComponent so the loaded XAML bindings resolve against this view
            // model.
            this.BindingContext = new EPGViewModel(ID,channels);
        }

        void Button_Clicked(object sender, System.EventArgs e)
        {
            // Passes null as the popup's result to any caller awaiting it.
            base.Dismiss(null);
        }
    }
}
