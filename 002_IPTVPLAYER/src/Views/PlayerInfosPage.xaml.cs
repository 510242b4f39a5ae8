using IPTV_PLAYER.Models;
using IPTV_PLAYER.ViewModels;
using System.Security.Cryptography;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerInfosPage : ContentPage
    {
        /// <summary>
        /// The BindingContext comes from TabbedPlayListPage's XAML, not this constructor.
        /// </summary>
        public PlayerInfosPage()
        {
            InitializeComponent();
        }
    }
}
