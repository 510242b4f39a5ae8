/*
 * Compiled-XAML resource dictionary; building an instance runs InitializeComponent to fill it from
 * its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EntryStyles : ResourceDictionary
	{
		public EntryStyles()
		{
			InitializeComponent();
		}
	}
}
