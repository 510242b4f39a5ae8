/*
 * Backs a resource dictionary whose entries come from its paired XAML, compiled at build time and
 * kept whole by the linker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ComboBoxStyles : ResourceDictionary
    {
        public ComboBoxStyles()
        {
            // Loads the XAML-defined resources into this dictionary; it stays empty without this
            // call.
            InitializeComponent();
        }
    }
}
