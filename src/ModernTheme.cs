/*
 * Holds the shared dark palette as static readonly Color values rather than brushes. Each caller
 * builds its own brush from them, as the example does with SolidColorBrush(BgWindow) for its
 * window background.
 */
using System.Windows.Media;

namespace AutoShutdown.UI
{
    /// <summary>
    /// Pencerelerin ve kontrollerin ortak kullandığı koyu tema renk paleti.
    /// </summary>
    public static class ModernTheme
    {
        public static readonly Color BgWindow = Color.FromRgb(0x0D, 0x11, 0x17);
        public static readonly Color BgCard = Color.FromRgb(0x16, 0x1B, 0x22);
        public static readonly Color BgCardHover = Color.FromRgb(0x21, 0x26, 0x2D);
        /// <summary>
        /// Has the same components as BgWindow but is a separate field, so changing one leaves the
        /// other as it is.
        /// </summary>
        public static readonly Color BgInput = Color.FromRgb(0x0D, 0x11, 0x17);
        public static readonly Color BorderSubtle = Color.FromRgb(0x30, 0x36, 0x3D);
        public static readonly Color BorderActive = Color.FromRgb(0x38, 0x8B, 0xFD);
        public static readonly Color TextWhite = Color.FromRgb(0xFF, 0xFF, 0xFF);
        public static readonly Color TextPrimary = Color.FromRgb(0xE6, 0xED, 0xF3);
        public static readonly Color TextSecondary = Color.FromRgb(0x8B, 0x94, 0x9E);
        public static readonly Color TextMuted = Color.FromRgb(0x6E, 0x76, 0x81);
        public static readonly Color SuccessHover = Color.FromRgb(0x2E, 0xA0, 0x43);
        public static readonly Color Danger = Color.FromRgb(0xDA, 0x36, 0x33);
        public static readonly Color DangerHover = Color.FromRgb(0xF8, 0x51, 0x49);
    }
}
