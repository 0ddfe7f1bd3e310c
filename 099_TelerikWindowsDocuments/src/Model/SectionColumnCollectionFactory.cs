using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides convenient way of creating instances of <see cref="SectionColumnCollection"/>
    /// </summary>
    public static class SectionColumnCollectionFactory
    {
        /// <summary>
        /// Provides convenient way of creating instances of <see cref="SectionColumnCollection"/>
        /// </summary>
        /// <param name="sectionColumnsLayout">The layout of the columns. Convenient alternative to setting <see cref="SectionColumnCollection.CountOfEqualWidthColumns"/> or <see cref="SectionColumnCollection.AreColumnsWithEqualWidth"/></param>
        /// <param name="section">The section (used to determine the available width)</param>
        /// <returns></returns>
        public static SectionColumnCollection Create(SectionColumnsLayout sectionColumnsLayout, Section section)
        {
            Guard.ThrowExceptionIfNull(section, "section");

            SectionColumnCollection result = new SectionColumnCollection();
            // The existing separator setting is kept, so changing the layout does not turn the
            // column line on or off.
            result.HasColumnsSeparator = section.Columns.HasColumnsSeparator;
            const float FORTY_EIGHT_POINTS = 48f;
            switch (sectionColumnsLayout)
            {
                case SectionColumnsLayout.Two:
                    result.AreColumnsWithEqualWidth = true;
                    result.CountOfEqualWidthColumns = 2;
                    break;
                case SectionColumnsLayout.Three:
                    result.AreColumnsWithEqualWidth = true;
                    result.CountOfEqualWidthColumns = 3;
                    break;
                case SectionColumnsLayout.Left:
                    SizeF size1 = section.ActualPageSize;
                    // The usable width minus one 48-point gap is split into thirds. For example,
                    // 612 wide with 144 of margins gives (612 - 144 - 48) / 3 = 140, so the
                    // columns are 140 and 280 wide.
                    double width1 = (size1.Width - section.ActualPageMargin.Horizontal - FORTY_EIGHT_POINTS) / 3.0f;
                    result.Add(new SectionColumn(width1, FORTY_EIGHT_POINTS));
                    result.Add(new SectionColumn(width1 * 2.0));
                    result.AreColumnsWithEqualWidth = false;
                    break;
                case SectionColumnsLayout.Right:
                    // This is the mirror of Left: the wide column comes first and carries the
                    // 48-point gap after it.
                    double width2 = (section.ActualPageSize.Width - section.ActualPageMargin.Horizontal - FORTY_EIGHT_POINTS) / 3.0f;
                    result.Add(new SectionColumn(width2 * 2.0, FORTY_EIGHT_POINTS));
                    result.Add(new SectionColumn(width2));
                    result.AreColumnsWithEqualWidth = false;
                    break;
                // A new collection already represents a single column.
                case SectionColumnsLayout.One:
                default:
                    // do nothing, already initialized properly
                    break;
            }

            return result;
        }
    }
}
