using System;
using System.Diagnostics;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'td'</c> or <c>'th'</c> HTML control.
    /// </summary>
    public class HtmlTableCell : HtmlContainerControl
    {
        public HtmlTableCell(Element element) : base(element) { }

        public HtmlTableCell() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This check is case sensitive, unlike the table's tag matching, and failure is
            // reported through AssignFailed rather than a direct throw.
            if (!e.TagName.Equals("td") && !e.TagName.Equals("th"))
                AssignFailed(new ArgumentException("Table cell must be either a 'td' or a 'th' tag."));
        }

        /// <summary>Gets the "align" attribute value.</summary>
        public string Align
        {
            get { return GetAttributeAsString("align"); }
        }

        /// <summary>Gets the index of this cell within its row.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int CellIndex
        {
            get
            {
                try
                {
                    return _element.GetValue<int>("cellIndex");
                }
                catch (Exception ex)
                {
                    // The original error is wrapped so the inner exception keeps the cause.
                    throw new Exception("The CellIndex value was not of the expected type.  Please check this value.", ex);
                }
            }
        }

        /// <summary>Gets the "colSpan" attribute value.</summary>
        public int ColSpan
        {
            get
            {
                try
                {
                    // A missing colSpan attribute gives an empty string, which Convert rejects, so
                    // the default span of 1 is returned for it.
                    string colSpan = GetAttributeAsString("colSpan");
                    if (string.IsNullOrEmpty(colSpan))
                        return 1;
                    return Convert.ToInt32(colSpan);
                }
                catch (Exception ex)
                {
                    throw new Exception("The ColSpan value was not of the expected type.  Please check this value.", ex);
                }
            }
        }

        /// <summary>Gets the "rowSpan" attribute value.</summary>
        public int RowSpan
        {
            get
            {
                try
                {
                    string rowSpan = GetAttributeAsString("rowSpan");
                    if (string.IsNullOrEmpty(rowSpan))
                        return 1;
                    return Convert.ToInt32(rowSpan);
                }
                catch (Exception ex)
                {
                    throw new Exception("The RowSpan value was not of the expected type.  Please check this value.", ex);
                }
            }
        }

        /// <summary>Gets the "height" attribute value.</summary>
        public string Height
        {
            get { return GetAttributeAsString("height"); }
        }

        /// <summary>Gets the "valign" attribute value.</summary>
        public string VAlign
        {
            get { return GetAttributeAsString("valign"); }
        }

        /// <summary>Gets the "width" attribute value.</summary>
        public string Width
        {
            get { return GetAttributeAsString("width"); }
        }
    }
}
