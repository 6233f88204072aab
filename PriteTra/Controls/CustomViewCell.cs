/*
 * Adds to ViewCell one bindable colour for the background of a selected item.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CustomViewCell : ViewCell
    {
        /// <summary>
        /// Color.Default is the Xamarin.Forms marker for no explicit colour, so the platform
        /// default applies until a colour is set.
        /// </summary>
        public static readonly BindableProperty SelectedItemBackgroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(SelectedItemBackgroundColor),
                returnType: typeof(Color),
                declaringType: typeof(CustomViewCell),
                defaultValue: Color.Default);

        public Color SelectedItemBackgroundColor
        {
            get => (Color)GetValue(SelectedItemBackgroundColorProperty);
            set => SetValue(SelectedItemBackgroundColorProperty, value);
        }
    }
}
