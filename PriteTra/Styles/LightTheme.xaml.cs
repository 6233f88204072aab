/*
 * Loads the light theme resource dictionary from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Styles
{
	public partial class LightTheme : ResourceDictionary
	{
		public LightTheme()
		{
			InitializeComponent();
		}
	}
}
