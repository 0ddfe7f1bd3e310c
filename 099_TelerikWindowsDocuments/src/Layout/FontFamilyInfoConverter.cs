namespace Telerik.Windows.Documents.Layout
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Media;

    using Telerik.Windows.Documents.Utils;

    /// <summary>
    /// Represents a System.ComponentModel.TypeConverter object that does conversions of values of FontFamilyInfo type.
    /// </summary>
    /// <example>              
    /// The following example shows a simple use case for the FontFamilyInfoConverter class:
    /// 
    /// Having a custom FontFamilyInfo instance:
    /// <code>
    /// // C#
    /// List&lt;FontFamilyInfo&gt; fontFamilyInfoSet = new List&lt;FontFamilyInfo&gt;();
    /// 
    /// //VB
    /// Dim fontFamilyInfoSet As New List(Of FontFamilyInfo)()
    /// </code>
    /// 
    /// Among others, you add an instance that represents a typical set of fonds for a mobile based device:
    /// <code>
    /// // C#
    /// FontFamilyInfo testTypeFaceMobile = new FontFamilyInfo(new System.Windows.Media.FontFamily("Andale Mono, Ekmukta, Ubuntu, Arial, Segoe UI, sans-serif"));
    /// fontFamilyInfoSet.Add(testTypeFaceMobile);
    /// 
    /// //VB
    /// Dim testTypeFaceMobile As New FontFamilyInfo(New System.Windows.Media.FontFamily("Andale Mono, Ekmukta, Ubuntu, Arial, Segoe UI, sans-serif"))
    /// fontFamilyInfoSet.Add(testTypeFaceMobile)
    /// </code>
    /// 
    /// When the set of fonts is ready, a new instance of the FontFamilyInfoConverter class is instantiated:
    /// <code>
    /// // C#
    /// FontFamilyInfoConverter converter = new FontFamilyInfoConverter();
    /// 
    /// //VB
    /// Dim converter As New FontFamilyInfoConverter()
    /// </code>
    /// 
    /// The custom FontFamilyInfo instance is then passed down to the ConvertTo method of the converter. This conversion is done in a loop:
    /// <code>
    /// // C#
    /// foreach (FontFamilyInfo item in fontFamilyInfoSet)
    /// {
    ///     Console.WriteLine(converter.ConvertTo(null, CultureInfo.InvariantCulture, item, typeof(string)));
    /// }
    /// 
    /// //VB
    /// For Each item As FontFamilyInfo In fontFamilyInfoSet
    ///     Console.WriteLine(converter.ConvertTo(Nothing, CultureInfo.InvariantCulture, item, GetType(String)))
    /// Next item
    /// </code>
    /// </example>
    public class FontFamilyInfoConverter : FontFamilyConverter
    {
        /// <summary>
        /// Converts the specified value object to the specified type.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context. You can use this object to get additional information about the environment from which this converter is being invoked. This parameter can be null.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/> object. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">The type to convert the value parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">The destinationType parameter is null.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Null value or destination type throws instead of falling back to the base converter.
            Guard.ThrowExceptionIfNull(value, "value");
            Guard.ThrowExceptionIfNull(destinationType, "destinationType");

            FontFamilyInfo fontFamilyInfo = value as FontFamilyInfo;

            if (fontFamilyInfo == null)
            {
                throw new ArgumentException("Argument should be of type FontFamilyInfo.", "value");
            }

            // Non-string targets go to FontFamilyConverter; only string conversion yields
            // DisplayName rather than the family source.
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            return fontFamilyInfo.DisplayName;
        }
    }
}
