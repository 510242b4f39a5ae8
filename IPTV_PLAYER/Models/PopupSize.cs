/*
 * Large gives 90% of the scaled screen width and 80% of its height, computed anew on each read.
 */
using Xamarin.Forms;

namespace IPTV_PLAYER.Models
{
    public static class PopupSize
    {
        public static Size Large => new Size(Device.Info.ScaledScreenSize.Width * 0.9, Device.Info.ScaledScreenSize.Height * 0.8);
    }
}
