/*
 * TabbedPage subclass whose empty constructor adds nothing beyond the base.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class ExtendedTabbedPage : TabbedPage
    {
        public ExtendedTabbedPage()
        {
        }
    }
}
