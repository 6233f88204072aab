/*
 * Loads the dark theme resource dictionary from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Styles
{
    public partial class DarkTheme : ResourceDictionary
	{
		public DarkTheme()
		{
			InitializeComponent();
		}
	}
}
