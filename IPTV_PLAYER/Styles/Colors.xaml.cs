/*
 * Backs a build-time-compiled XAML resource dictionary whose members the linker must keep.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace IPTV_PLAYER.Styles
{
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[global::Xamarin.Forms.Internals.Preserve(AllMembers=true)]
	public partial class Colors : global::Xamarin.Forms.ResourceDictionary {
		
		public Colors ()
		{
			// Loads the resources declared in the paired XAML into this instance.
			InitializeComponent ();
		}
	}
}
