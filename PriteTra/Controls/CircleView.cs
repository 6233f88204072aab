/*
 * Adds a bindable double CornerRadius to BoxView, defaulting to 0.0. The class only stores the
 * value and draws nothing itself.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CircleView : BoxView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                propertyName: nameof(CornerRadius),
                returnType: typeof(double),
                declaringType: typeof(CircleView),
                defaultValue: 0.0);

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
