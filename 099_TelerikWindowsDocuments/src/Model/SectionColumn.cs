namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A column of a section: its width and the space after it, in DIPs.
    /// </summary>
    public class SectionColumn
    {
        public SectionColumn(double width)
            : this(width, 0)
        {
        }

        public SectionColumn(double width, double spacingAfter)
        {
            this.Width = width;
            this.SpacingAfter = spacingAfter;
        }

        public double Width { get; private set; }

        public double SpacingAfter { get; private set; }

        /// <summary>
        /// Gets the width the column is laid out with; a negative width counts as none.
        /// </summary>
        internal double ActualWidth
        {
            get
            {
                return System.Math.Max(0, this.Width);
            }
        }

        internal SectionColumn Clone()
        {
            return new SectionColumn(this.Width, this.SpacingAfter);
        }
    }
}
