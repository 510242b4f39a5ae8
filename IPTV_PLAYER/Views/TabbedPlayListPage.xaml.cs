/*
 * Tabbed page that records its playlist id in a static field shared by every instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPlayListPage : TabbedPage
    {
        public static int PlayListId;

        public TabbedPlayListPage(int id)
        {
            // Set before InitializeComponent, so anything built there reads the new id.
            PlayListId = id;
            InitializeComponent();

        }
    }
}
