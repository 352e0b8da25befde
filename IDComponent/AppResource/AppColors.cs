using System.Drawing;

namespace IDComponent.AppResource
{
    /// <summary>
    /// The product's window colours.
    /// </summary>
    public static class AppColors
    {
        public static Color APP_BACKGRND = Color.White;
        public static Color POPUP_BORDER = Color.FromArgb(0, 113, 188);
    }
}
