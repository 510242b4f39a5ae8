/*
 * Code-behind of a resource dictionary whose styles are defined in its XAML, compiled and loaded
 * by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BorderStyles : ResourceDictionary
    {
        public BorderStyles()
        {
            InitializeComponent();
        }
    }
}
