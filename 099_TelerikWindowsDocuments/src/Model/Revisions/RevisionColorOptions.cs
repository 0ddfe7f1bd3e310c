using System.Linq;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Defines a set of options describing how the specific type of revisions should be colored.
    /// </summary>
    public struct RevisionColor
    {
        /// <summary>
        /// The color of the revision.
        /// </summary>
        public Color Color;

        /// <summary>
        /// If set, the color would be calculated automatically according to the revision author, as returned by <see cref="TrackChangesOptions.GetColorByAuthor"/>.
        /// </summary>
        public bool IsColorByAuthor;

        /// <summary>
        /// If set, indicates that the revision color will be automatically chosen from the provided palette.
        /// </summary>
        public bool IsColorAutomatic;

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionColor"/> class.
        /// </summary>
        /// <param name="color">The color.</param>
        public RevisionColor(Color color)
            : this()
        {
            this.Color = color;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionColor"/> class.
        /// </summary>
        /// <param name="isColorByAuthor">If set to <c>true</c>, would calculate color based on revision author, as returned by <see cref="TrackChangesOptions.GetColorByAuthor"/>.</param>
        public RevisionColor(bool isColorByAuthor)
            : this()
        {
            // Color is unused when by-author or automatic is set; Black only fills the field.
            this.Color = Colors.Black;

            this.IsColorByAuthor = isColorByAuthor;
            // Exactly one of the two flags is set: false means automatic, taken from the palette.
            if (!this.IsColorByAuthor)
            {
                this.IsColorAutomatic = true;
            }
        }
    }

    /// <summary>
    /// Represents predefined  revision colors.
    /// </summary>
    public static class RevisionColors
    {
        /// <summary>
        /// Gets the automatic color.
        /// </summary>
        public static RevisionColor Auto
        {
            get
            {
                return new RevisionColor(false);
            }
        }

        /// <summary>
        /// Gets the by author color.
        /// </summary>
        public static RevisionColor ByAuthor
        {
            get
            {
                return new RevisionColor(true);
            }
        }
    }
}
