using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a checkbox element whose class contains RadCheckBox. Clicking and text handling come
    /// from ButtonBase.
    /// </summary>
    public class RadCheckBox : ButtonBase
    {
        private HtmlFindExpression checkBoxLocator;

        public RadCheckBox()
        {
            InitializeCheckBoxLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadCheckBox(Element element) : base(element)
        {
            InitializeCheckBoxLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return checkBoxLocator; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// Gets the client ID of the button.
        /// </summary>
        public string ClientId
        {
            get { return this.ID; }
        }

        public bool Primary
        {
            // Reads the client's primary value as a bool, calling get_primary
            // like the button wrappers do.
            get { return CallMethod<bool>("get_primary()"); }
        }

        /// <summary>
        /// Gets and Sets the checked state for a checkbox.
        /// Can be checked or unchecked.
        /// </summary>
        public bool Checked
        {
            get { return CallMethod<bool>("get_checked()"); }
            set
            {
                // Lower-casing turns the bool into the script literal true or false, which
                // set_checked expects.
                string methodCall = string.Format("set_checked({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Factory method for RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Overrides AssignElement().  The purpose of this method is to validate the control's type on testing time.
        /// If we aren't matching the proper element type, do not allow the control to be assigned to this wrapper.
        /// 
        /// This method is called when the control is auto-located as part of 
        /// the ArtOfTest.WebAii.ObjectModel.Find.ById(), Find.ByName() and Find.ByExpression() methods.
        /// </summary>
        /// <param name="e">The reference Element object.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Validation runs after the base assignment so the element being checked is already
            // set.
            this.ValidateControl();
        }

        /// <summary>
        /// Initializes the expression wiht the RadCheckBox class name.
        /// </summary>
        private void InitializeCheckBoxLocator()
        {
            checkBoxLocator = new HtmlFindExpression("class=~RadCheckBox");
        }
    }
}
