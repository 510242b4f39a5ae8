/*
 * One bookmarked stream of a playlist; PlayListID points to a PlayList row and Stream_type holds a
 * MediaType name.
 */
namespace IPTV_PLAYER.DataBase
{
    public class Bookmark
    {
        public int Id { get; set; }
        public int PlayListID { get; set; }
        public int Stream_id { get; set; }
        public string Stream_type { get; set; }
        public string Name { get; set; }
        public string Stream_icon { get; set; }
        public string Container_extension { get; set; }
    }
}
