/*
 * Names the kinds of Xtream API request as byte-backed enumeration values.
 */
namespace Xtream.Client
{
    public enum XtreamApiEnum : byte
    {
        Player_Api = 0,
        /// <summary>
        /// Members without a value count up from zero, so EpisodesBySerie is 13.
        /// </summary>
        Panel_Api,
        VODCategories,
        VODStreamsByCategories,
        LiveStreams,
        LiveStreamsByCategories,
        LiveCategories,
        AllEpg,
        ShortEpgForStream,
        Xmltv,
        Get_Vod_Info,
        SerieCategories,
        SerieStreamsByCategories,
        EpisodesBySerie
    }
}
