using Xamarin.Forms;

namespace IPTV_PLAYER.Controls
{
    /// <summary>
    /// An Entry that a platform renderer draws without its own border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
