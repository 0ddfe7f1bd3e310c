using System;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Represents minimum and maximum widths.
    /// </summary>
    internal class MinMaxWidths
    {
        /// <summary>
        /// Shared zero instance; safe to share because both widths have private setters.
        /// </summary>
        public static readonly MinMaxWidths MIN_VALUE = new MinMaxWidths(0, 0);

        public MinMaxWidths(float minWidth, float maxWidth)
        {
            this.MinWidth = minWidth;
            this.MaxWidth = maxWidth;
        }

        /// <summary>
        /// Gets the min width.
        /// </summary>
        public float MinWidth { get; private set; }

        /// <summary>
        /// Gets the max width.
        /// </summary>
        public float MaxWidth { get; private set; }

        /// <summary>
        /// Returns a new <see cref="T:MinMaxWitdth"/> where the MinWitdh is the max between the MinWidth of <paramref name="a"/> and the MinWidth of <paramref name="b"/> 
        /// and the MaxWidth of the new <see cref="T:MinMaxWitdth"/> is the max between the MaxWidth of <paramref name="a"/> and the MaxWidth of <paramref name="b"/>.
        /// </summary>
        /// <param name="a">The minMaxWidths A.</param>
        /// <param name="b">The minMaxWidths B.</param>
        /// <returns></returns>
        public static MinMaxWidths Max(MinMaxWidths a, MinMaxWidths b)
        {
            // Takes each bound on its own, so Max of (2, 10) and (5, 8) gives (5, 10). Neither
            // argument may be null.
            return new MinMaxWidths(Math.Max(a.MinWidth, b.MinWidth), Math.Max(a.MaxWidth, b.MaxWidth));
        }
    }
}
