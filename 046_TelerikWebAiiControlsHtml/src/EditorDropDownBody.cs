using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor DropDown body control.
    /// </summary>
    public class EditorDropDownBody : HtmlDiv
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;

        #region Constructors

          /// <summary>
        /// Initializes the HtmlDiv object
        /// </summary>
        public EditorDropDownBody()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlDiv object using an existing frame Element.
        /// </summary>
        public EditorDropDownBody(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

        /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the dropdown body.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        #endregion

        /// <summary>
        /// Internal use 
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The result is ignored; a failed validation does not stop assignment.
            ValidateControl();
        }

        /// <summary>
        /// Returns an instance of the RadControlAssert which assists in common assertions for Telerik controls.
        /// </summary>
        /// <returns>Returns an instance of the RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        private void InitializeLocator()
        {
            // Matches div elements whose class contains reDropDownBody.
            this.locator = new HtmlFindExpression(
                "class=~reDropDownBody",
                "TagName=div");
        }
    }
}
