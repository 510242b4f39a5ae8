using Xamarin.Forms;

namespace IPTV_PLAYER.Controls
{
    /// <summary>
    /// An Editor that a platform renderer draws without its own border.
    /// </summary>
    public class BorderlessEditor : Editor
    {
    }
}
