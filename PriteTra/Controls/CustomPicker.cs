/*
 * Adds two bindable string properties, Image and Gravity, to Picker, both defaulting to an empty
 * string rather than null. The class only stores them; their meaning is left to whatever reads
 * them.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(
                propertyName: nameof(Image),
                returnType: typeof(string),
                declaringType: typeof(CustomPicker),
                defaultValue: string.Empty);

        public static readonly BindableProperty GravityProperty =
            BindableProperty.Create(
                propertyName: nameof(Gravity),
                returnType: typeof(string),
                declaringType: typeof(CustomPicker),
                defaultValue: string.Empty);

        /// <summary>
        /// Reads and writes go through ImageProperty, so values set by bindings or styles appear
        /// here.
        /// </summary>
        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public string Gravity
        {
            get => (string)GetValue(GravityProperty);
            set => SetValue(GravityProperty, value);
        }
    }
}
