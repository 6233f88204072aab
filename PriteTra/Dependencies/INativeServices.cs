using PriteTra.Styles;
namespace PriteTra.Dependencies
{
	/// <summary>
	/// Platform hook told which theme is now active after a theme switch.
	/// </summary>
	public interface INativeServices
	{
		/// <summary>
		/// Called when the theme changed.
		/// </summary>
		/// <param name="theme">Theme.</param>
		void OnThemeChanged(ThemeManager.Themes theme);
	}
}
