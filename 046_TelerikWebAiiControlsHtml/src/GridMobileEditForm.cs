/*
 * Drives the mobile edit form of a grid, a div whose class contains "rgMobileMenu
 * rgMobileEditForm". It offers only two actions, cancel and apply. Each one finds the first
 * element inside the form whose class text contains the given token, clicks it as a button, and
 * throws InvalidOperationException when nothing is found. AssignElement validates the element on
 * binding and rethrows any failure after reporting it.
 */
using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

namespace Telerik.WebAii.Controls.Html
{
    public class GridMobileEditForm : HtmlDiv
    {

        private HtmlFindExpression editItemLocator;

        public GridMobileEditForm() { InitializeEditItemLocator(); }

        public GridMobileEditForm(Element element) : base(element) { InitializeEditItemLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return this.editItemLocator; }
        }

        /// <summary>
        /// Formats a $find lookup from the element ID, in the same way as the column form wrapper.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// The bare throw after AssignFailed keeps the original stack trace for callers of the
        /// binding step.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                ValidateControl();
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        public void CancelButtonMobileFormClick()
        {
            // The substring test means any class containing "rgCancel" matches, not just an exact
            // "rgCancel" class.
            HtmlControl button = Find.ByCustom(new Predicate<Element>(
                               delegate(Element element) { return element.CssClassAttributeValue.Contains("rgCancel"); })).As<HtmlButton>();

            if (button == null)
            {
                throw new InvalidOperationException("Cancel button of mobile edit form is not available!");
            }

            button.MouseClick();
        }

        public void ApplyButtonMobileFormClick()
        {
            // The apply action looks for "rgDone", the same token the column form uses for its
            // apply button.
            HtmlControl button = Find.ByCustom(new Predicate<Element>(
                               delegate(Element element) { return element.CssClassAttributeValue.Contains("rgDone"); })).As<HtmlButton>();

            if (button == null)
            {
                throw new InvalidOperationException("Apply button of mobile edit form is not available!");
            }

            button.MouseClick();
        }

        #region Private Methods

        private void InitializeEditItemLocator()
        {
            // Both the class substring and the div tag must match for an element to be accepted as
            // this form.
            editItemLocator = new HtmlFindExpression("class=~rgMobileMenu rgMobileEditForm", "tagname=div");
        }

        #endregion
    }
}
