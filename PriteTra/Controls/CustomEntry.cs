/*
 * Entry subclass with no members of its own beyond its distinct type.
 */
using Xamarin.Forms;
namespace PriteTra.Controls
{
    public class CustomEntry : Entry
    {
    }
}
