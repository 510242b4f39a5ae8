using IPTV_PLAYER.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// The series categories: the live categories' page logic with the series calls.
    /// </summary>
    public class SerieCategoriesViewModel : LiveCategoriesViewModel
    {
        protected override string Kind => "Series";
        protected override string StreamsPage => nameof(SerieStreamsPage);
        protected override Task<List<Categories>> GetCategoriesAsync() => PlayerInfosDataService.GetSerieCategoriesItemsAsync(ID);
    }
}
