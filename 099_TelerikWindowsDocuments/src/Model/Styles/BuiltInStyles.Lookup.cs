namespace Telerik.Windows.Documents.Model.Styles
{
    public static partial class BuiltInStyles
    {
        /// <summary>
        /// Makes a new instance of the built-in style named <paramref name="styleName"/>; the name
        /// must be a built-in one.
        /// </summary>
        internal static StyleDefinition GetStyle(string styleName)
        {
            return GetStyleMetaData(styleName).GetStyle();
        }
    }
}
