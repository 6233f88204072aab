/*
 * Switches the app's visual theme and remembers the choice. ChangeTheme empties the application's
 * merged resource dictionaries, stores the theme as an int under "SelectedTheme", merges the
 * matching theme dictionary and sets the status bar style through a platform service. CurrentTheme
 * reads the stored int back, and LoadTheme passes it to ChangeTheme to reapply the saved choice.
 */
using Xamarin.Forms;
using PriteTra.Services;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace PriteTra.Styles
{
    public class ThemeManager
    {
        public enum Themes
        {
            Light,
            Dark
        }

        public static void ChangeTheme(Themes theme)
        {
            IStatusBarStyleManager StatusBarStyleManager = DependencyService.Get<IStatusBarStyleManager>();

            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            // When MergedDictionaries is null, nothing is saved and nothing changes.
            if (mergedDictionaries != null)
            {
                // Clearing first leaves the new theme as the only merged dictionary.
                mergedDictionaries.Clear();
                CrossSettings.Current.AddOrUpdateValue("SelectedTheme", (int)theme);

                switch (theme)
                {
                    case Themes.Light:
                        mergedDictionaries.Add(new LightTheme());
                        StatusBarStyleManager.SetLightTheme();
                        break;
                    case Themes.Dark:
                        mergedDictionaries.Add(new DarkTheme());
                        StatusBarStyleManager.SetDarkTheme();
                        break;
                    // An int outside the two enum values, such as a stored 5 cast to Themes, falls
                    // back to the light theme.
                    default:
                        mergedDictionaries.Add(new LightTheme());
                        StatusBarStyleManager.SetLightTheme();
                        break;
                }
            }
        }

        public static void LoadTheme()
        {
            ChangeTheme(CurrentTheme());
        }

        public static Themes CurrentTheme()
        {
            // A missing setting returns 0, which is Light.
            return (Themes)CrossSettings.Current.GetValueOrDefault("SelectedTheme", 0); 
        }
    }
}
