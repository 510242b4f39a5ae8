/*
 * Code-behind for a XAML resource dictionary that is compiled at build time, with its members kept
 * from linker trimming.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class FrameStyles : ResourceDictionary
    {
        public FrameStyles()
        {
            // Loads the entries declared in the paired XAML; without this call the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
