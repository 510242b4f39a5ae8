/*
 * Resource dictionary whose XAML is compiled at build time; the constructor loads the resources
 * that markup declares.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditorStyles : ResourceDictionary
	{
		public EditorStyles()
		{
			InitializeComponent();
		}
	}
}
