/*
 * Wraps the Community Toolkit's XCT.Init call so that App can invoke it.
 */
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Initializer
{
	sealed internal class XCTInitCaller 
	{
		public void CallInit() 
		{
			XCT.Init();
		}
	}
}
