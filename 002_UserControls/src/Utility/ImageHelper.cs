/*
 * Makes every pixel that matches the top-left pixel's colour transparent, changing the passed
 * bitmap itself.
 */
using System.Drawing;

namespace UserControls.Utility
{
    class ImageHelper
    {
        public static Image MakeTransparent(Bitmap bitmap)
        {
            bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
            return bitmap;
        }

    }
}
