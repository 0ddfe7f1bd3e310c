/*
 * Wraps the header cell (a th element) of a mobile grid's group column and exposes its
 * expand/collapse-all toggle. The locator matches a th whose class contains "rgHeader rgGroupCol"
 * but not "rgExpandCol". ExpandAll clicks the toggle cell. ExpandedMobile reports the toggle's
 * state from the CSS class of that cell's first child node.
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
    public class ExpandAllItemMobile : HtmlTableCell
    {

        private HtmlFindExpression expandAllMobileLocator;

        public ExpandAllItemMobile() { InitializeExpandAllMobileLocator(); }

        public ExpandAllItemMobile(Element element) : base(element) { InitializeExpandAllMobileLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return this.expandAllMobileLocator; }
        }

        /// <summary>
        /// base.AssignElement binds the element before ValidateControl checks it. Any exception is
        /// reported through AssignFailed and then rethrown with a bare throw, so the caller still
        /// sees the original stack trace.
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

        public void ExpandAll()
        {
            // The search uses an exact class value here, while the locator matches by substring. A
            // cell carrying extra classes is therefore not found, and the guard below throws
            // InvalidOperationException instead of clicking.
            HtmlControl expandItem = this.Find.ByAttributes<HtmlTableCell>("class=rgHeader rgGroupCol");

            if (expandItem == null)
            {
                throw new InvalidOperationException("Expand/Collapse all groups button of mobile grid is not available!");
            }

            expandItem.MouseClick();
        }

        public bool ExpandedMobile
        {
            get
            {
                // Returns true only when the first child node's class text contains "Expand"; the
                // comparison is case-sensitive.
                return this.Find.ByAttributes<HtmlTableCell>("class=rgHeader rgGroupCol").ChildNodes[0].CssClassAttributeValue.Contains("Expand");
            }
        }
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        #region Private Methods

        private void InitializeExpandAllMobileLocator()
        {
            expandAllMobileLocator = new HtmlFindExpression("class=~rgHeader rgGroupCol", "class=!rgExpandCol", "tagname=th");
        }

        #endregion
    }
}
