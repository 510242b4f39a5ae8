namespace IPTV_PLAYER.DataBase
{
    /// <summary>
    /// Named as Xtream's stream_type values, so ToString() compares with them.
    /// </summary>
    public enum MediaType
    {
        live,
        movie,
        series
    }
}
