using System;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The groups the built-in table styles are shown in.
    /// </summary>
    public enum TableStyleGroups
    {
        PlainTable,
        GridTable,
        ListTable,
        BuiltInOffice2010
    }

    /// <summary>
    /// What the catalogue of built-in styles knows of a style before making it: its type, whether
    /// it is primary, its place in the style lists and the method that makes it.
    /// </summary>
    internal class BuiltInStyleMetaData
    {
        public StyleType StyleType { get; set; }

        public bool IsPrimary { get; set; }

        public int UIPriority { get; set; }

        public TableStyleGroups TableStyleGroup { get; set; }

        public Func<StyleType, StyleDefinition> CreateStyleMethod { get; set; }

        /// <summary>
        /// Makes a new instance of the style, with the primary flag and priority of the catalogue.
        /// </summary>
        public StyleDefinition GetStyle()
        {
            StyleDefinition style = this.CreateStyleMethod(this.StyleType);
            style.IsPrimary = this.IsPrimary;
            style.UIPriority = this.UIPriority;
            return style;
        }
    }
}
