/*
 * Shows the stored CompanyUrl app setting in an entry when the page is built, and writes the
 * entry's text back to that setting when the toolbar item is activated.
 */
using System;
using PriteTra.Controls;
using PriteTra.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteTra.Views.Config
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfigPage : ContentPage
    {
        public ConfigPage()
        {
            InitializeComponent();

            entry.Text = GlobalFunction.ReadAppSetting("CompanyUrl");
        }

        private void ToolbarItem_Activated(object sender, EventArgs e)
        {
            GlobalFunction.WriteAppSetting("CompanyUrl",entry.Text);
        }
    }
}
