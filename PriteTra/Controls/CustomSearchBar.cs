/*
 * Gives SearchBar the same four bindable border settings as CustomDatePicker, with the same
 * defaults: gray colour, platform-dependent width and radius, and curved corners switched on. Each
 * wrapper reads and writes through its BindableProperty, so bindings and styles see every change;
 * the class itself draws nothing.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CustomSearchBar : SearchBar
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(
                propertyName: nameof(BorderColor),
                returnType: typeof(Color),
                declaringType: typeof(CustomSearchBar),
                defaultValue: Color.Gray);

        /// <summary>
        /// Arguments run iOS, Android, Windows Phone, giving a width of 1 on iOS and 2 on the other
        /// two.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(
                propertyName: nameof(BorderWidth),
                returnType: typeof(int),
                declaringType: typeof(CustomSearchBar),
                defaultValue: Device.OnPlatform(1, 2, 2));

        /// <summary>
        /// Because 6.0 is a double, OnPlatform is inferred as double and each 7 becomes 7.0, so the
        /// default fits the double return type.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                propertyName: nameof(CornerRadius),
                returnType: typeof(double),
                declaringType: typeof(CustomSearchBar),
                defaultValue: Device.OnPlatform(6.0, 7, 7));

        /// <summary>
        /// Defaults to true, so curved corners are on unless turned off.
        /// </summary>
        public static readonly BindableProperty IsCurvedCornersEnabledProperty =
            BindableProperty.Create(
                propertyName: nameof(IsCurvedCornersEnabled),
                returnType: typeof(bool),
                declaringType: typeof(CustomSearchBar),
                defaultValue: true);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public int BorderWidth
        {
            get => (int)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public bool IsCurvedCornersEnabled
        {
            get => (bool)GetValue(IsCurvedCornersEnabledProperty);
            set => SetValue(IsCurvedCornersEnabledProperty, value);
        }
    }
}
