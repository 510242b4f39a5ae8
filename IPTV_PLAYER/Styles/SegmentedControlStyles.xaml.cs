/*
 * Backs a resource dictionary of styles that is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Internals;
using Syncfusion.XForms.Buttons;

namespace IPTV_PLAYER.Styles
{
	[global::Xamarin.Forms.Internals.PreserveAttribute (AllMembers = true)]
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SegmentedControlStyles: global::Xamarin.Forms.ResourceDictionary {
		
		public SegmentedControlStyles () 
		{
			// Loads the entries declared in the markup; without this call the dictionary stays
			// empty.
			this.InitializeComponent ();
		}
	}
}
