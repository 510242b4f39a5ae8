/*
 * Backs a XAML-compiled resource dictionary whose entries load on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoxViewStyles : ResourceDictionary
	{
		public BoxViewStyles()
		{
			// Fills the dictionary with entries from its paired XAML markup.
			InitializeComponent();
		}
	}
}
