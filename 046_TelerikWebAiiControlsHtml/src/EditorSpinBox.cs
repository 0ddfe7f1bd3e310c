using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Extensions;
using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor SpinBox control.
    /// </summary>
    public class EditorSpinBox : HtmlControl
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;

        #region Constructors

         /// <summary>
        /// Initializes the HtmlControl object
        /// </summary>
        public EditorSpinBox()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlControl object using an existing frame Element.
        /// </summary>
        public EditorSpinBox(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

         /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the SpinBox edit area.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return locator; }
        }
        #endregion

        /// <summary>
        /// This method returns the Text stored in the inner input control
        /// </summary>
        public String SpinBoxValue
        {
            get
            {
                // Looks up the inner input again on every access and throws if no input with class
                // radfd_skipme exists.
                return this.Find.ByAttributes<HtmlInputText>("class=radfd_skipme").Text;
            }
            set
            {
                this.Find.ByAttributes<HtmlInputText>("class=radfd_skipme").Text = value;
            }
        }

        /// <summary>
        /// Internal use 
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        private void InitializeLocator()
        {
            // An exact class match, so a container that carries extra classes besides reSpinBox
            // does not match.
            this.locator = new HtmlFindExpression(
                "class=reSpinBox");
        }
    }
}
