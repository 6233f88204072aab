// Stand-in for the input assembly of Telerik UI for Xamarin (not served by the registry): a
// segmented control that holds its segments and raises SelectionChanged when SelectedIndex
// changes. It draws nothing.
using System;
using System.Collections;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public class RadSegmentedControl : View
    {
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(RadSegmentedControl), -1,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((RadSegmentedControl)bindable).SelectionChanged?.Invoke(bindable, new ValueChangedEventArgs<int>()));

        public event EventHandler<ValueChangedEventArgs<int>> SelectionChanged;

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public IEnumerable ItemsSource { get; set; }

        public Color SegmentTextColor { get; set; }

        public Color SelectedSegmentTextColor { get; set; }

        public Color SelectedSegmentBackgroundColor { get; set; }
    }
}

namespace Telerik.XamarinForms.Common
{
    public class ValueChangedEventArgs<T> : EventArgs
    {
    }
}
