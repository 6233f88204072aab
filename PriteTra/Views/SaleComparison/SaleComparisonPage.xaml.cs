/*
 * Builds a top-tabbed page holding Today, Week and Month child pages that all share the same
 * calendar icon. On Android only, the navigation bar title is replaced by a horizontal stack
 * containing a bold label that shows the page Title. The label is black for the light theme and
 * white for any other theme. OnAppearing reapplies that colour on every appearance. It relies on
 * the same Android check as the constructor, because titleLabel exists only after AddLayout has
 * run.
 */
using Naxam.Controls.Forms;

using PriteTra.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteTra.Statics;

namespace PriteTra.Views.SaleComparison
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaleComparisonPage : TopTabbedPage
    {
        StackLayout stack;
        Label titleLabel;

        public SaleComparisonPage()
        {
            InitializeComponent();
            this.Children.Add(new Today.TodayPage() { Title = "Today", Icon = "calendar.png" });
            this.Children.Add(new Week.WeekPage() { Title = "Week", Icon = "calendar.png" });
            this.Children.Add(new Month.MonthPage() { Title = "Month", Icon = "calendar.png" });
            // The custom title view is built only on Android, so titleLabel stays null on other
            // platforms and must not be touched there.
            if (Device.RuntimePlatform == Device.Android)
            {
                AddLayout();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == Device.Android)
            {
                // The colour is checked on each appearance so that a theme changed while the page
                // was hidden takes effect; the early return stops the white assignment from
                // overwriting black.
                if (Styles.ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
                {
                    titleLabel.TextColor = Color.Black;
                    return;
                }
                titleLabel.TextColor = Color.White;
            }
        }

        void AddLayout()
        {
            // The stack and the label both have to exist before the label is added to the stack
            // below.
            CreateAllLayout();
            stack.HorizontalOptions = LayoutOptions.FillAndExpand;
            stack.Children.Add(titleLabel);
            NavigationPage.SetTitleView(this, stack);
        }

        void CreateAllLayout()
        {
            CreateStackLayout();
            CreateTitleLabel();
        }

        void CreateStackLayout()
        {
            stack = new StackLayout { Orientation = StackOrientation.Horizontal };
            stack.HorizontalOptions =  LayoutOptions.FillAndExpand;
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
            // Text takes a copy of Title once, so later changes to Title do not update the label.
            titleLabel = new Label { Text = this.Title };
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
            // This is the same rule OnAppearing applies: the light theme gives black text and any
            // other theme gives white.
            if (Styles.ThemeManager.CurrentTheme() == ThemeManager.Themes.Light)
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
