/*
 * Sets up the app's Shell by registering named routes for its pages and sending the menu item back
 * to the home page.
 */
using IPTV_PLAYER.Views;
using System;
using Xamarin.Forms;

namespace IPTV_PLAYER
{
    public partial class AppShell : Xamarin.Forms.Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // Registered routes are relative, so navigating to one of these names pushes that page
            // onto the current navigation stack instead of switching the visible Shell item.
            Routing.RegisterRoute("NewPlayListPage", typeof(NewPlayListPage));
            Routing.RegisterRoute("PlayerInfosPage", typeof(PlayerInfosPage));
            Routing.RegisterRoute("LiveCategoriesPage", typeof(LiveCategoriesPage));
            Routing.RegisterRoute("LiveStreamsPage", typeof(LiveStreamsPage));
            Routing.RegisterRoute("VodCategoriesPage", typeof(VodCategoriesPage));
            Routing.RegisterRoute("MovieStreamsPage", typeof(MovieStreamsPage));
            Routing.RegisterRoute("SerieStreamsPage", typeof(SerieStreamsPage));
            Routing.RegisterRoute("MediPlayerPage", typeof(MediPlayerPage));
            Routing.RegisterRoute("BookMarksPage", typeof(BookMarksPage));
            Routing.RegisterRoute("SerieCategoriesPage", typeof(SerieCategoriesPage));
            Routing.RegisterRoute("SerieEpisodesPage", typeof(SerieEpisodesPage));
        }

        private async void OnMenuItemClicked(object sender, EventArgs e)
        {
            // The leading double slash makes the route absolute, resetting navigation to the
            // HomePage route rather than pushing it.
            await Shell.Current.GoToAsync("//HomePage");
        }
    }
}
