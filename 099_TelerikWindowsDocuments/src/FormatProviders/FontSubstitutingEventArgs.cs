using System;
using System.Windows.Media;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// Provides data for a font substituting event.
    /// </summary>
    public class FontSubstitutingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the original font name.
        /// </summary>
        public string OriginalFontName { get; private set; }

        /// <summary>
        /// Gets or sets the substitution font family.
        /// </summary>
        public FontFamily SubstitutionFontFamily { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSubstitutingEventArgs"/> class.
        /// </summary>
        /// <param name="originalFontName">The original font name.</param>
        /// <param name="substitutionFontFamily">The substitution font family.</param>
        public FontSubstitutingEventArgs(string originalFontName, FontFamily substitutionFontFamily)
        {
            this.OriginalFontName = originalFontName;
            this.SubstitutionFontFamily = substitutionFontFamily;
        }
    }
}
