/*
 * Wraps a base64-encoded image string and exposes it as a Xamarin.Forms ImageSource for display.
 */
using System;
using Xamarin.Forms;

namespace PriteTra.Models.Home
{
    public class HomeImageItem
    {
        private ImageSource homeImage;

        public string imageString { get; set; }

        public ImageSource HomeImage
        {
            get
            {
                // Decoded again on every read; a null imageString throws ArgumentNullException and
                // malformed base64 throws FormatException.
                Byte[] imageBytes = Convert.FromBase64String(imageString);

                homeImage = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));
                return homeImage;
            }
            set
            {
                homeImage = value;
            }
        }
    }
}
