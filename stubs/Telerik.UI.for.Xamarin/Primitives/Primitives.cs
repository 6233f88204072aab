// Stand-in for the primitives assembly of Telerik UI for Xamarin (not served by the registry): a
// check box that raises IsCheckedChanged when IsChecked changes, and a busy indicator that holds
// its content. Neither draws anything.
using System;
using Telerik.XamarinForms.Primitives.CheckBox;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadCheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadCheckBox), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((RadCheckBox)bindable).IsCheckedChanged?.Invoke(bindable, new IsCheckedChangedEventArgs((bool)newValue)));

        public static readonly BindableProperty CheckedColorProperty =
            BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(RadCheckBox), Color.Default);

        public event EventHandler<IsCheckedChangedEventArgs> IsCheckedChanged;

        /// <summary>
        /// A plain bool here. Telerik's IsChecked is a nullable bool that can also be
        /// indeterminate, which this stub cannot hold.
        /// </summary>
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public Color CheckedColor
        {
            get => (Color)GetValue(CheckedColorProperty);
            set => SetValue(CheckedColorProperty, value);
        }
    }

    public class RadBusyIndicator : ContentView
    {
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), false);

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public string AnimationType { get; set; }

        public Color AnimationContentColor { get; set; }

        public double AnimationContentHeightRequest { get; set; }

        public double AnimationContentWidthRequest { get; set; }
    }
}

namespace Telerik.XamarinForms.Primitives.CheckBox
{
    public class IsCheckedChangedEventArgs : EventArgs
    {
        public IsCheckedChangedEventArgs(bool newValue)
        {
            NewValue = newValue;
        }

        public bool NewValue { get; }
    }
}
