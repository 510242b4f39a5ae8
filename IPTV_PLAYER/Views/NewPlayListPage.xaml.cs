/*
 * Code-behind for a Xamarin.Forms page whose constructor only builds the layout declared in its
 * XAML.
 */
using IPTV_PLAYER.ViewModels;
using Xamarin.Forms;

namespace IPTV_PLAYER.Views
{
    public partial class NewPlayListPage : ContentPage
    {
        public NewPlayListPage()
        {
            InitializeComponent();
        }
    }
}
