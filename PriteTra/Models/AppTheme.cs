/*
 * Selectable theme entry that pairs a ThemeManager.Themes identifier with a display title;
 * IsSelected is written through the base class's SetProperty instead of a plain field write.
 */
using PriteTra.Styles;
using PriteTra.ViewModels;
using Xamarin.Forms;

namespace PriteTra.Models
{
    public class AppTheme : ObservableObject
    {
        private bool _isSelected;

        public ThemeManager.Themes ThemeId { get; set; }

        public string Title { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
