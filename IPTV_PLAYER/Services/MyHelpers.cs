/*
 * Builds stream addresses from a playlist's ConnectionInfo: the server, username and password form
 * the path, followed by the stream or episode id and a file extension.
 */
using IPTV_PLAYER.DataBase;
using Xtream.Client;
using Xtream.Client.XtreamConnectionInfo;

namespace IPTV_PLAYER.Services
{
    public static class MyHelpers
    {
        /// <summary>
        /// The stream address of a movie, or else of a live channel.
        /// </summary>
        public static string GenerateUrlFrom(Channels item, ConnectionInfo c)
        {
            // Any type other than movie, series included, takes the live form. For example,
            // Stream_id 42 with extension mkv gives Server/movie/Username/Password/42.mkv.
            if (item.Stream_type == MediaType.movie.ToString())
                return $"{c.Server}/movie/{c.Username}/{c.Password}/{item.Stream_id}.{item.Container_extension}";
            return $"{c.Server}/live/{c.Username}/{c.Password}/{item.Stream_id}.ts";
        }

        public static string GenerateUrlFrom(Episode e, ConnectionInfo c)
            => $"{c.Server}/series/{c.Username}/{c.Password}/{e.id}.{e.container_extension}";
    }
}
