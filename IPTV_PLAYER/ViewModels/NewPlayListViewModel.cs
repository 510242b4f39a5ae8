/*
 * Collects a new playlist in one of two forms and checks the account against the server. Save
 * validates the fields of the active form, builds a ConnectionInfo and asks the server for user
 * and server info. Only on auth 1 does it add a PlayList row and go back; every other outcome
 * becomes an alert.
 */
using IPTV_PLAYER.DataBase;
using IPTV_PLAYER.Validators.Rules;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xtream.Client;
using Xtream.Client.XtreamConnectionInfo;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// Xtream picks the form: Success for Xtream codes (the default), Loading for an M3U url.
    /// </summary>
    public class NewPlayListViewModel : BaseViewModel
    {
        readonly IsNotNullOrEmptyRule<string> notEmpty = new IsNotNullOrEmptyRule<string>();
        LayoutState xtream = LayoutState.Success;
        string name, url, server, username, password;

        public LayoutState Xtream { get => xtream; set => SetProperty(ref xtream, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string Url { get => url; set => SetProperty(ref url, value); }
        public string Server { get => server; set => SetProperty(ref server, value); }
        public string Username { get => username; set => SetProperty(ref username, value); }
        public string Password { get => password; set => SetProperty(ref password, value); }

        public Command SaveCommand { get; }
        public Command BackButtonCommand { get; }
        public Command CLearCommand { get; }

        public NewPlayListViewModel()
        {
            SaveCommand = new Command(Save);
            BackButtonCommand = new Command(async () => await Shell.Current.GoToAsync(".."));
            CLearCommand = new Command(Clear);
        }

        /// <summary>
        /// Clears the Xtream fields and fills Url with the clipboard text if there is any,
        /// otherwise with null.
        /// </summary>
        private async void Clear()
        {
            Name = Server = Username = Password = null;
            Url = Clipboard.HasText ? await Clipboard.GetTextAsync() : null;
        }

        private async void Save()
        {
            // Checks in the listed order and stops at the first empty field. For example, a filled
            // Name and an empty Server show "Server is empty."
            var fields = Xtream == LayoutState.Loading
                ? new[] { ("Name", Name), ("M3U url", Url) }
                : new[] { ("Name", Name), ("Server", Server), ("Username", Username), ("Password", Password) };
            foreach (var (field, value) in fields)
            {
                if (!notEmpty.Check(value))
                {
                    await Alert($"{field} is empty.");
                    return;
                }
            }

            string refused;
            IsBusy = true;
            try
            {
                ConnectionInfo connectionInfo = Xtream == LayoutState.Loading
                    ? new XtM3uConnectionFactory(Url).Create()
                    : new XtBasicConnectionFactory(Server, Username, Password).Create();
                PlayerApi account = await new XtreamClient().GetUserAndServerInfoAsync(connectionInfo);
                // A null answer, a missing user_info or any auth other than 1 all count as
                // refused.
                refused = account?.user_info?.auth == 1 ? null : "The server refused this account.";
                if (refused is null)
                {
                    // The row keeps the ConnectionInfo's server, username and password rather than
                    // the form's, so both forms store the same three fields.
                    db.PlayLists.Add(new PlayList { Name = Name, Server = connectionInfo.Server, Username = connectionInfo.Username, Password = connectionInfo.Password });
                    await db.SaveChangesAsync();
                }
            }
            catch (Exception e)
            {
                // Any exception in the check or the save is reported with its message.
                refused = $"Unable to reach the server: {e.Message}";
            }
            finally
            {
                IsBusy = false;
            }

            // Navigation and alerts wait until the finally block has cleared IsBusy.
            if (refused is null)
                await Shell.Current.GoToAsync("..");
            else
                await Alert(refused);
        }

        static Task Alert(string message) => Shell.Current.DisplayAlert("New PlayList", message, "OK");
    }
}
