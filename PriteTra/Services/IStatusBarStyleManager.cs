/*
 * Two-method contract for switching the status bar between light and dark styles.
 */
namespace PriteTra.Services
{
    public interface IStatusBarStyleManager
    {
        void SetLightTheme();

        void SetDarkTheme();
    }
}
