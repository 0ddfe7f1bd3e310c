namespace Telerik.Windows.Controls.WriteableBitmapExtensions
{
    using System.Windows.Media;

    /// <summary>
    /// Colours kept as 32-bit ARGB values, as bitmap pixels are.
    /// </summary>
    internal static class ColorExtensions
    {
        public static Color ToColor(this int argb)
        {
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
