// Stand-in for the chart assembly of Telerik UI for Xamarin (not served by the registry). The charts
// draw nothing: they hold the series, axes, items and bindings they are given, and pass their
// binding context on to their series, as the pages and view models use them.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public abstract class RadChartBase : View
    {
        public ObservableCollection<ChartBehavior> ChartBehaviors { get; } = new ObservableCollection<ChartBehavior>();

        public ChartPalette Palette { get; set; }

        public string PaletteName { get; set; }

        public string SelectionPaletteName { get; set; }
    }

    /// <summary>
    /// Unlike RadPieChart below, this chart never hands its binding context to its series, so a
    /// binding set on a cartesian series resolves against no context; in Telerik, series take the
    /// chart's binding context.
    /// </summary>
    public class RadCartesianChart : RadChartBase
    {
        public ObservableCollection<CartesianSeries> Series { get; } = new ObservableCollection<CartesianSeries>();

        public Axis HorizontalAxis { get; set; }

        public Axis VerticalAxis { get; set; }

        public CartesianChartGrid Grid { get; set; }
    }

    [ContentProperty(nameof(Series))]
    public class RadPieChart : RadChartBase
    {
        public RadPieChart()
        {
            Series.CollectionChanged += (sender, e) =>
            {
                foreach (ChartSeries series in e.NewItems ?? new ChartSeries[0])
                    SetInheritedBindingContext(series, BindingContext);
            };
        }

        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var series in Series)
                SetInheritedBindingContext(series, BindingContext);
        }
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public PropertyNameDataPointBinding ValueBinding { get; set; }
    }

    public abstract class CartesianSeries : ChartSeries
    {
        public PropertyNameDataPointBinding CategoryBinding { get; set; }

        public string DisplayName { get; set; }

        public ChartSeriesCombineMode CombineMode { get; set; }
    }

    public class BarSeries : CartesianSeries
    {
    }

    public class SplineSeries : CartesianSeries
    {
    }

    public class DonutSeries : ChartSeries
    {
        public double RadiusFactor { get; set; }

        public double InnerRadiusFactor { get; set; }

        public PropertyNameDataPointBinding LegendTitleBinding { get; set; }
    }

    public enum ChartSeriesCombineMode
    {
        None,
        Stack
    }

    /// <summary>
    /// Names the property of each item that gives a point its value, category or title; XAML
    /// writes it as the bare property name.
    /// </summary>
    [TypeConverter(typeof(PropertyNameDataPointBindingConverter))]
    public class PropertyNameDataPointBinding
    {
        public PropertyNameDataPointBinding()
        {
        }

        public PropertyNameDataPointBinding(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }
    }

    public class PropertyNameDataPointBindingConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return new PropertyNameDataPointBinding(value);
        }
    }

    public abstract class Axis : BindableObject
    {
        public static readonly BindableProperty LineColorProperty =
            BindableProperty.Create(nameof(LineColor), typeof(Color), typeof(Axis), Color.Default);

        public static readonly BindableProperty MajorTickBackgroundColorProperty =
            BindableProperty.Create(nameof(MajorTickBackgroundColor), typeof(Color), typeof(Axis), Color.Default);

        public static readonly BindableProperty LabelTextColorProperty =
            BindableProperty.Create(nameof(LabelTextColor), typeof(Color), typeof(Axis), Color.Default);

        public Color LineColor
        {
            get => (Color)GetValue(LineColorProperty);
            set => SetValue(LineColorProperty, value);
        }

        public Color MajorTickBackgroundColor
        {
            get => (Color)GetValue(MajorTickBackgroundColorProperty);
            set => SetValue(MajorTickBackgroundColorProperty, value);
        }

        public Color LabelTextColor
        {
            get => (Color)GetValue(LabelTextColorProperty);
            set => SetValue(LabelTextColorProperty, value);
        }

        /// <summary>
        /// LabelFitMode here, like PlotMode on CategoricalAxis, is a plain string kept unchecked,
        /// where Telerik uses the AxisLabelFitMode and AxisPlotMode enums.
        /// </summary>
        public string LabelFitMode { get; set; }

        public bool ShowLabels { get; set; }

        public double LabelFontSize { get; set; }
    }

    public class CategoricalAxis : Axis
    {
        public double MajorTickThickness { get; set; }

        public string PlotMode { get; set; }
    }

    public class NumericalAxis : Axis
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; }
    }

    public class CartesianChartGrid : BindableObject
    {
        public static readonly BindableProperty MajorLineColorProperty =
            BindableProperty.Create(nameof(MajorLineColor), typeof(Color), typeof(CartesianChartGrid), Color.Default);

        public Color MajorLineColor
        {
            get => (Color)GetValue(MajorLineColorProperty);
            set => SetValue(MajorLineColorProperty, value);
        }

        /// <summary>
        /// An unchecked string here; Telerik types this as the GridLineVisibility enum.
        /// </summary>
        public string MajorLinesVisibility { get; set; }

        public double MajorLineThickness { get; set; }
    }

    public class ChartPalette
    {
        public Collection<PaletteEntry> Entries { get; } = new Collection<PaletteEntry>();
    }

    public class PaletteEntry
    {
        public Color FillColor { get; set; }

        public Color StrokeColor { get; set; }
    }

    public abstract class ChartBehavior
    {
    }

    public class ChartSelectionBehavior : ChartBehavior
    {
        /// <summary>
        /// These selection modes, like ZoomMode and PanMode below, are unchecked strings here;
        /// Telerik types them as the ChartSelectionMode and ChartPanZoomMode enums.
        /// </summary>
        public string DataPointSelectionMode { get; set; }

        public string SeriesSelectionMode { get; set; }
    }

    public class ChartPanAndZoomBehavior : ChartBehavior
    {
        public string ZoomMode { get; set; }

        public string PanMode { get; set; }

        public bool HandleDoubleTap { get; set; }
    }

    public class RadLegend : View
    {
        public static readonly BindableProperty LegendItemFontColorProperty =
            BindableProperty.Create(nameof(LegendItemFontColor), typeof(Color), typeof(RadLegend), Color.Default);

        public Color LegendItemFontColor
        {
            get => (Color)GetValue(LegendItemFontColorProperty);
            set => SetValue(LegendItemFontColorProperty, value);
        }

        public double LegendItemFontSize { get; set; }

        public RadChartBase LegendProvider { get; set; }
    }
}
