/*
 * Holds one color as four bytes, alpha, red, green and blue, which BitmapPixelWriter copies into
 * its Bgra32 buffer. Two colors are equal only when all four channels match, and Equals follows
 * that rule, returning false for any object that is not a FastColor.
 */
namespace Telerik.Windows.Controls.ChartView
{
    struct FastColor
    {
        internal byte a;
        internal byte r;
        internal byte g;
        internal byte b;

        public static bool operator ==(FastColor color1, FastColor color2)
        {
            bool areColorsEqual = color1.b == color2.b
                               && color1.g == color2.g
                                && color1.r == color2.r
                                && color1.a == color2.a;
            return areColorsEqual;
        }

        public static bool operator !=(FastColor color1, FastColor color2)
        {
            bool areColorsEqual = !(color1 == color2);
            return areColorsEqual;
        }
        public override bool Equals(object obj)
        {
            return (obj is FastColor) && (this == (FastColor)obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
