/*
 * Code-behind for a XAML-compiled resource dictionary, with its members preserved from linker
 * removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [global::Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
    public partial class RatingStyles: global::Xamarin.Forms.ResourceDictionary {
        public RatingStyles() {
            
            // Loads the paired XAML resources into this dictionary; without this call it stays
            // empty.
            InitializeComponent();
        }
    }
}
