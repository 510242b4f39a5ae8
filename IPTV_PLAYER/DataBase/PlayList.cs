/*
 * One saved account: a name, plus the server and credentials that stream URLs are built from.
 */
namespace IPTV_PLAYER.DataBase
{
    public class PlayList
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
