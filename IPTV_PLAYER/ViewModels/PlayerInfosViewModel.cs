/*
 * Shows the account behind one playlist. The stored server and password come from the database;
 * everything else comes from the server's player info, wrapped in AccountInfos. It also deletes
 * the playlist with its bookmarks and runs the store purchase.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Models;
using IPTV_PLAYER.Services;
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xtream.Client;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// The Account tab: the server's answer about the playlist's account, and the page's buttons.
    /// </summary>
    public class PlayerInfosViewModel : BaseViewModel
    {
        // The store subscription that turns the ads off.
        const string SubscriptionId = "iptv_player_subscription";
        readonly M3uDataService PlayerInfosDataService = new M3uDataService();
        AccountInfos infos;
        string decryptedPassword;
        string allowedOutputFormats;
        string url;

        public int ID { get; set; }
        public AccountInfos Infos { get => infos; set => SetProperty(ref infos, value); }
        public string DecryptedPassword { get => decryptedPassword; set => SetProperty(ref decryptedPassword, value); }
        public string AllowedOutputFormats { get => allowedOutputFormats; set => SetProperty(ref allowedOutputFormats, value); }
        public string Url { get => url; set => SetProperty(ref url, value); }

        /// <summary>
        /// Infos is assigned last in LoadInfos, so it stays null after a failed load and the next
        /// appearance retries.
        /// </summary>
        public void OnAppearing()
        {
            if (Infos == default)
                LoadInfos();
        }

        /// <summary>
        /// Asks the server again (the Update button); Error only when it cannot be asked.
        /// </summary>
        public async void LoadInfos()
        {
            try
            {
                MainState = LayoutState.Loading;
                // A missing playlist row leaves play_list null, so the read below throws and ends
                // in Error, just like a server failure.
                PlayList play_list = await db.PlayLists.FindAsync(ID);
                PlayerApi api = await PlayerInfosDataService.GetPlayerInfoAsync(ID);
                DecryptedPassword = play_list.Password;
                Url = play_list.Server;
                // For example, formats m3u8 and ts give "m3u8, ts"; a null list leaves the text
                // null.
                AllowedOutputFormats = api.user_info.allowed_output_formats is null ? null : string.Join(", ", api.user_info.allowed_output_formats);
                Infos = new AccountInfos(api);
            }
            catch (Exception)
            {
                MainState = LayoutState.Error;
                return;
            }
            MainState = LayoutState.Success;
        }

        public async void SignOut()
        {
            // Bookmarks and the playlist go in one SaveChangesAsync, so the bookmarks of this ID
            // are removed together with their playlist.
            db.Bookmarks.RemoveRange(db.Bookmarks.Where(o => o.PlayListID == ID));
            db.PlayLists.Remove(await db.PlayLists.FindAsync(ID));
            await db.SaveChangesAsync();
            Back();
        }

        public async void Back() => await Shell.Current.Navigation.PopToRootAsync();

        /// <summary>
        /// Returns a Task, so exceptions from the purchase reach the caller. A null purchase or any
        /// state but Purchased shows an alert and leaves Ads as it was.
        /// </summary>
        public async Task Upgrade()
        {
            InAppBillingPurchase purchase = await CrossInAppBilling.Current.PurchaseAsync(SubscriptionId, ItemType.Subscription);
            if (purchase?.State == PurchaseState.Purchased)
                Ads.IsVisible = false;
            else
                await Shell.Current.DisplayAlert("Upgrade", "The purchase did not complete.", "OK");
        }
    }

    /// <summary>
    /// The account as PlayerInfosPage shows it; a refused account (auth 0) carries no other field.
    /// </summary>
    public class AccountInfos
    {
        public AccountInfos(PlayerApi api)
        {
            UserInfo user = api.user_info;
            Username = user.username;
            // Status reads Refused when auth is 0, and otherwise the server's status text.
            Status = user.auth == 0 ? "Refused" : user.status;
            // Both timestamps are Unix seconds as text: 0 gives the epoch in local time, while
            // null or non-numeric text gives null.
            CreatedAt = FromUnixTime(user.created_at);
            ExpirationDate = FromUnixTime(user.exp_date);
            MaximumConnections = user.max_connections;
            ActiveConnections = user.active_cons;
            // is_trial arrives as text, and only exactly "1" counts as a trial. IsActive compares
            // the raw status with "Active", case-sensitively.
            IsTrial = user.is_trial == "1";
            IsActive = user.status == "Active";
            // Port is null when the answer has no server_info.
            Port = api.server_info?.port;
        }

        public string Username { get; }
        public string Status { get; }
        public DateTime? CreatedAt { get; }
        public DateTime? ExpirationDate { get; }
        public string MaximumConnections { get; }
        public string ActiveConnections { get; }
        public bool IsTrial { get; }
        public bool IsActive { get; }
        public string Port { get; }

        // Servers send no exp_date for an account that never expires.
        static DateTime? FromUnixTime(string seconds) =>
            long.TryParse(seconds, out long t) ? DateTimeOffset.FromUnixTimeSeconds(t).LocalDateTime : (DateTime?)null;
    }
}
