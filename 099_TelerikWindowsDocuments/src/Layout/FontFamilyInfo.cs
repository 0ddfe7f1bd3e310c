using System;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Layout
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    using Telerik.Windows.Documents.Utils;

    /// <summary>
    /// Represents a font family name set. This class includes Equals and GetHashCode methods overriden.
    /// </summary>
    /// <example>              
    /// The following example shows the usage of the FontFamilyInfo class:
    /// 
    /// Lets suppose that we want to create a custom set of fonts called CustomFontFamilyInfoSet which consists of two elements - Arial and Segoe UI.
    /// In such case, the first step is to instantiate a System.Windows.Media.FontFamily instance that represents the set:
    /// <code>
    /// // C#
    /// System.Windows.Media.FontFamily actualFont = new System.Windows.Media.FontFamily("Arial, Segoe UI");
    /// 
    /// //VB
    /// Dim actualFont As New System.Windows.Media.FontFamily("Arial, Segoe UI")
    /// </code>
    /// 
    /// After that, we create an instance of the FontInfo class having a custom display name - CustomFontFamilyInfoSet:
    /// <code>
    /// // C#
    /// FontFamilyInfo customFontInfoSet = new FontFamilyInfo(actualFont, "CustomFontFamilyInfoSet");
    /// 
    /// //VB
    /// Dim customFontInfoSet As New FontFamilyInfo(actualFont, "CustomFontFamilyInfoSet")
    /// </code>
    /// </example>
    [TypeConverter(typeof (FontFamilyInfoConverter))]
    public class FontFamilyInfo : FontFamily
    {
        private readonly FontFamily fontFamily;
        private readonly string displayName;

        /// <summary>
        /// Gets the display name of the font family.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontFamilyInfo"/> class.
        /// </summary>
        /// <param name="fontFamily">The font family.</param>
        /// <param name="displayName">The display name.</param>
        public FontFamilyInfo(FontFamily fontFamily, string displayName = null)
            : base(fontFamily.BaseUri, fontFamily.Source)
        {
            // Runs only after the base constructor has already read fontFamily.BaseUri, so a null
            // argument fails there first.
            Guard.ThrowExceptionIfNull(fontFamily, "fontFamily");

            this.fontFamily = fontFamily;
            // With no display name, the family's Source string is shown, for example "Arial, Segoe
            // UI".
            this.displayName = displayName ?? fontFamily.Source;
        }
        
        /// <summary>
        /// Determines whether the specified <see cref="FontFamilyInfo"/> is equal to the current <see cref="FontFamilyInfo"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="value">The object to compare with the current object. </param>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.Equals(System.String)", Justification = "Justified.")]
        public bool Equals(FontFamilyInfo value)
        {
            if (ReferenceEquals(null, value))
            {
                return false;
            }
            if (ReferenceEquals(this, value))
            {
                return true;
            }

            // Two instances are equal only when both the display name and the wrapped family
            // match, so the same family under different names stays distinct.
            return this.displayName == value.displayName &&
                   Equals(this.fontFamily, value.fontFamily);
        }
        
        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            FontFamilyInfo other = obj as FontFamilyInfo;

            if (other == null)
            {
                return false;
            }

            return this.Equals(other);
        }
        
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines base, wrapped family and display name with the 17/23 scheme; unchecked lets
            // multiplication wrap instead of throwing.
            unchecked
            {
                int result = 17;
                result = result * 23 + base.GetHashCode();
                result = result * 23 + (this.fontFamily != null ? this.fontFamily.GetHashCode() : 0);
                result = result * 23 + (this.displayName != null ? this.displayName.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
