/*
 * Resource dictionary backed by compiled XAML; building it runs InitializeComponent to fill it
 * with the XAML's entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradientViewStyles : ResourceDictionary
    {
        public GradientViewStyles()
        {
            InitializeComponent();
        }
    }
}
