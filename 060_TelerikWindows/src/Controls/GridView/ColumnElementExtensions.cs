/*
 * Gives the width that a column element offers its content when it is measured.
 */
namespace Telerik.Windows.Controls.GridView
{
    internal static class ColumnElementExtensions
    {
        /// <summary>
        /// A numeric DisplayValue always wins. Absolute and star widths, SizeToCells on a header
        /// and SizeToHeader on a cell use ActualWidth, or MinWidth if ActualWidth is NaN. Any other
        /// case, such as SizeToCells for a cell, is unconstrained.
        /// </summary>
        internal static double GetConstraintWidth(this IColumnElement element, bool isHeader)
        {
            GridViewLength width = element.Width;
            if (!double.IsNaN(width.DisplayValue))
            {
                return width.DisplayValue;
            }

            if (width.IsAbsolute || width.IsStar || (width.IsSizeToCells && isHeader) || (width.IsSizeToHeader && !isHeader))
            {
                if (!double.IsNaN(element.ActualWidth))
                {
                    return element.ActualWidth;
                }

                return element.MinWidth;
            }

            return double.PositiveInfinity;
        }
    }
}
