/*
 * Code-behind for a build-time-compiled XAML resource dictionary whose constructor loads the
 * markup's entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[global::Xamarin.Forms.Internals.Preserve(AllMembers=true)]
	public partial class CheckBoxStyles : global::Xamarin.Forms.ResourceDictionary {
		
		public CheckBoxStyles ()
		{
			// Skipping this call leaves the dictionary empty.
			InitializeComponent ();
		}
	}
}
