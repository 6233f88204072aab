/*
 * Extends DatePicker with four bindable appearance values: border colour, border width, corner
 * radius and a curved-corner flag. Each is a static BindableProperty paired with a CLR wrapper
 * that goes through GetValue and SetValue. The class only stores these values; nothing here reads
 * them to draw.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CustomDatePicker : DatePicker
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(
                propertyName: nameof(BorderColor),
                returnType: typeof(Color),
                declaringType: typeof(CustomDatePicker),
                defaultValue: Color.Gray);

        /// <summary>
        /// Device.OnPlatform takes iOS, Android and Windows Phone values in that order, so the
        /// default width is 1 on iOS and 2 on the other two.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(
                propertyName: nameof(BorderWidth),
                returnType: typeof(int),
                declaringType: typeof(CustomDatePicker),
                defaultValue: Device.OnPlatform(1, 2, 2));

        /// <summary>
        /// The 6.0 literal makes OnPlatform infer double, so each 7 widens to 7.0 and the default
        /// matches the double return type.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                propertyName: nameof(CornerRadius),
                returnType: typeof(double),
                declaringType: typeof(CustomDatePicker),
                defaultValue: Device.OnPlatform(6.0, 7, 7));

        /// <summary>
        /// Defaults to true, so curved corners are on unless a caller turns them off.
        /// </summary>
        public static readonly BindableProperty IsCurvedCornersEnabledProperty =
            BindableProperty.Create(
                propertyName: nameof(IsCurvedCornersEnabled),
                returnType: typeof(bool),
                declaringType: typeof(CustomDatePicker),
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
