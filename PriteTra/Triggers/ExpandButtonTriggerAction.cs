/*
 * Animates a button press: it scales to 0.95 over 50 ms, then back to 1 over 50 ms.
 */
using System;
using Xamarin.Forms;

namespace PriteTra.Triggers
{
    class ExpandButtonTriggerAction : TriggerAction<Button>
    {
        protected async override void Invoke(Button button)
        {
            await button.ScaleTo(0.95, 50, Easing.CubicOut);
            await button.ScaleTo(1, 50, Easing.CubicIn);
        }
    }
}
