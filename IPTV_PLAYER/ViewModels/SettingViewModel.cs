/*
 * Exposes a dark-mode switch that is stored in app preferences, defaulting to dark, and swaps the
 * application's merged theme resources whenever it is set.
 */
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IPTV_PLAYER.ViewModels
{
    public class SettingViewModel : ObservableObject
    {
        public SettingViewModel()
        {
        }

        #region APP THEME

        public bool DarkMode
        {
            get
            {
                return Preferences.Get("darkmode", true);
            }
            set
            {
                Preferences.Set("darkmode", value);
                ApplyTheme(value);
            }
        }

        /// <summary>
        /// Clears all merged dictionaries before adding one theme, so any other merged dictionary
        /// is dropped as well. Nothing happens if the collection is null.
        /// </summary>
        public static void ApplyTheme(bool darkMode)
        {
            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries is not null)
            {
                mergedDictionaries.Clear();

                if (darkMode)
                    mergedDictionaries.Add(new Themes.DarkTheme());
                else
                    mergedDictionaries.Add(new Themes.LightTheme());
            }
        }

        #endregion
    }
}
