namespace IPTV_PLAYER.Models
{
    public static class Ads
    {
        /// <summary>
        /// Read once by the pages' x:Static, so App sets it before the shell is built.
        /// </summary>
        public static bool IsVisible { get; set; }
    }
}
