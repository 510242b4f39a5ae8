/*
 * Resource dictionary whose entries come from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelStyles : ResourceDictionary {
        public LabelStyles() {
            // Fills the dictionary from the XAML; without this call it stays empty.
            InitializeComponent();
        }
    }
}
