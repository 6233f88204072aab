/*
 * Shows a station detail screen whose content area holds one of three child views (sale, cash or
 * tank), chosen by a segmented control. The view is rebuilt whenever the segment or the picked
 * date changes. A date change is stored on App.DailyTransactionDate before the view is recreated.
 * On Android the constructor also puts a custom title, a horizontal StackLayout holding a Label,
 * into the navigation bar. OnAppearing recolours the date picker, and on Android that label, to
 * match the current theme.
 */
using PriteTra.Styles;
using PriteTra.Views.StationDetail.Cash;
using PriteTra.Views.StationDetail.Sale;
using PriteTra.Views.StationDetail.Tank;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteTra.Statics;

namespace PriteTra.Views.StationDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StationDetailPage : ContentPage
    {
        /// <summary>
        /// Assigned only through AddLayout, which runs only on Android; OnAppearing reads
        /// titleLabel only behind the same Android check.
        /// </summary>
        private StackLayout stack;
        private Label titleLabel;

        public StationDetailPage()
        {
            InitializeComponent();

            // Must come before AddLayout, because CreateTitleLabel copies this.Title into the
            // label text.
            this.Title = App.DetailTitle;

            // Segment index 0 maps to SaleView, so the page opens on the sale view.
            contentStack.Children.Add(new SaleView());

            if (Device.RuntimePlatform == Device.Android)
            {
                AddLayout();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Checked on every appearance, so a theme changed while the page was hidden is applied
            // when it shows again.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
            {
                datePicker.BackgroundColor = Color.FromHex("#f2f3f5");
                if (Device.RuntimePlatform == Device.Android)
                    titleLabel.TextColor = Color.Black;
            }
            else
            {
                datePicker.BackgroundColor = Color.FromHex("#1c2939");
                if (Device.RuntimePlatform == Device.Android)
                    titleLabel.TextColor = Color.White;
            }
        }


        private void segmentControl_SelectionChanged(object sender, ValueChangedEventArgs<int> e)
        {
            switch (segmentControl.SelectedIndex)
            {
                case 0:
                    // Clearing first keeps a single child in contentStack, and each selection
                    // builds a new view instance. An index outside 0 to 2 leaves the current view
                    // in place.
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new SaleView());
                    break;
                case 1:
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new CashView());
                    break;
                case 2:
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new TankView());
                    break;
            }
        }

        private void CustomDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // The year, month and day are joined by hyphens, with the year first. The date is
            // stored before the switch, so the view built below is created after it is set.
            App.DailyTransactionDate = e.NewDate.ToString("yyyy-MM-dd");

            switch (segmentControl.SelectedIndex)
            {
                case 0:
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new SaleView());
                    break;
                case 1:
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new CashView());
                    break;
                case 2:
                    contentStack.Children.Clear();
                    contentStack.Children.Add(new TankView());
                    break;
            }
        }

        void AddLayout()
        {
            CreateAllLayout();

            stack.HorizontalOptions = LayoutOptions.FillAndExpand;
            stack.Children.Add(titleLabel);

            // Replaces the navigation bar's default title with the custom stack for this page.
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
            };
            stack.HorizontalOptions = LayoutOptions.FillAndExpand;

            if (Device.RuntimePlatform == Device.iOS)
            {
                stack.Padding = Thicknesses.Empty;
                stack.BackgroundColor = Color.Transparent;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                // Thickness takes left, top, right, bottom, so this gives 10 above and below, 5 on
                // the right and none on the left.
                stack.Padding = new Thickness(0, 10, 5, 10);
            }
        }
        void CreateTitleLabel()
        {
            titleLabel = new Label
            {
                Text = this.Title,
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
                titleLabel.Margin = Thicknesses.Empty;
                titleLabel.FontFamily = "Poppins_Bold.ttf#Poppins_Bold";
                titleLabel.HorizontalOptions = LayoutOptions.Start;
            }
            // Sets the starting colour when the label is built; OnAppearing sets it again each
            // time the page shows.
            if (ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                titleLabel.TextColor = Color.Black;
            else
                titleLabel.TextColor = Color.White;
        }
    }
}
