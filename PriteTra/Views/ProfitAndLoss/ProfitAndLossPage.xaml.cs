/*
 * Shows a profit-and-loss screen that loads data through a view model and draws income and expense
 * as two stacked spline series on a Telerik chart. The constructor binds the view model and, on
 * Android only, builds a custom navigation title view. OnAppearing starts the initial load once
 * and sets theme colors on the picker frame and title label when they apply. Changing the picker
 * clears the chart, marks the picker as used and runs the view model's list load, after which
 * CreateChart rebuilds both series from the view model's IncomeData and ExpenseData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PriteTra.Styles;
using PriteTra.ViewModels.ProfitAndLoss;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteTra.Statics;


namespace PriteTra.Views.ProfitAndLoss
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfitAndLossPage : ContentPage
    {
        ProfitAndLossViewModel profitAndLossViewModel;
        /// <summary>
        /// Set once the picker selection changes; from then on, OnAppearing recolors the picker
        /// frame to match the current theme.
        /// </summary>
        bool IsPickerClicked;
        /// <summary>
        /// True until the first OnAppearing, so the view model's initial load runs only once per
        /// page instance.
        /// </summary>
        private bool Load;
        StackLayout stack;
        /// <summary>
        /// Created only on Android by AddLayout; OnAppearing reads it only on that platform, where
        /// it has been set.
        /// </summary>
        Label titleLabel;
        Command LoadListItemsCommand { get; set; }
        public ProfitAndLossPage()
        {
            InitializeComponent();


            BindingContext = profitAndLossViewModel = new ProfitAndLossViewModel();
            Load = true;

            // Wraps the async load and chart rebuild so the picker handler can start it with
            // Execute without awaiting it.
            LoadListItemsCommand = new Command(async () => await ExecuteLoadListItemsCommand());
            if (Device.RuntimePlatform == Device.Android)
            {
                AddLayout();
            }
        }

        async Task ExecuteLoadListItemsCommand()
        {
            await profitAndLossViewModel.ExecuteLoadListItemsCommand();
            // Runs only after the view model's load has completed, so the new series bind to the
            // freshly loaded collections.
            CreateChart();
           
        }

        void CustomPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CreateChart appends two series and addresses them as indexes 0 and 1. Without this
            // clear, old series would keep those indexes, and the new data would be assigned to
            // the old series.
            if(chart.Series.Count != 0)
            {
                chart.Series.Clear();
            }
            IsPickerClicked = true;
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Dark)
            {
                profitAndLossViewModel.PickerColor = Color.FromHex("#1c2939");
            }
            LoadListItemsCommand.Execute(null);
        }
       
        void CreateChart()
        {
       

            // Stack combine mode draws each expense point on top of the income point for the same
            // Date category rather than from zero. Category and value are read from each item by
            // property name.
            chart.Series.Add(new Telerik.XamarinForms.Chart.SplineSeries
            {
                CombineMode = Telerik.XamarinForms.Chart.ChartSeriesCombineMode.Stack,
                CategoryBinding = new Telerik.XamarinForms.Chart.PropertyNameDataPointBinding() { PropertyName = "Date" },
                ValueBinding = new Telerik.XamarinForms.Chart.PropertyNameDataPointBinding() { PropertyName = "income" }
            });
            chart.Series[0].ItemsSource = profitAndLossViewModel.IncomeData;
            chart.Series.Add(new Telerik.XamarinForms.Chart.SplineSeries {
                CombineMode = Telerik.XamarinForms.Chart.ChartSeriesCombineMode.Stack,
                CategoryBinding = new Telerik.XamarinForms.Chart.PropertyNameDataPointBinding() { PropertyName = "Date" },
                ValueBinding = new Telerik.XamarinForms.Chart.PropertyNameDataPointBinding() { PropertyName = "expense" },
            });
            chart.Series[1].ItemsSource = profitAndLossViewModel.ExpenseData;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Load)
            {
                Load = false;
                // The first appearance uses LoadItemsCommand, which is separate from the list-item
                // load that picker changes trigger.
                profitAndLossViewModel.LoadItemsCommand.Execute(null);
            }
            if (IsPickerClicked)
            {
               
                    if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Dark)
                    {
                        pickerFrame.BackgroundColor = Color.FromHex("#1c2939");
                    }
                    else
                    {
                        pickerFrame.BackgroundColor = Color.FromHex("#FFFFFF");
                    }
            }
            // The title label exists only on Android, so it is recolored there on every appearance
            // to follow theme changes.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                {
                    titleLabel.TextColor = Color.Black;
                }
                else
                {
                    titleLabel.TextColor = Color.White;
                }
            }
        }

        void AddLayout()
        {
            CreateAllLayout();
            stack.HorizontalOptions = LayoutOptions.FillAndExpand;
            stack.Children.Add(titleLabel);
            // Replaces the default navigation bar title with the horizontal stack holding the
            // custom label.
            NavigationPage.SetTitleView(this, stack);
        }
        void CreateAllLayout()
        {
            CreateStackLayout();
            CreateTitleLabel();
        }
        void CreateStackLayout()
        {
            stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                stack.Padding = Thicknesses.Empty;
                stack.BackgroundColor = Color.Transparent;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                stack.Padding = 10;
            }
           
        }
        void CreateTitleLabel()
        {
            titleLabel = new Label
            {
                Text = Title,

            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                titleLabel.Margin = new Thickness(90, 2, 0, 0);
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                titleLabel.HorizontalTextAlignment = TextAlignment.Center;
                titleLabel.VerticalOptions = LayoutOptions.Center;
            }
            else
            {

                titleLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                titleLabel.Margin = new Thickness(4, 0, 0, 0);
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.Start;
            }

            // Sets the starting color; OnAppearing repeats this check so the label follows a theme
            // switch.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
            {
                titleLabel.TextColor = Color.Black;
            }
            else
            {
                titleLabel.TextColor = Color.White;
            }


        }
    }
}
