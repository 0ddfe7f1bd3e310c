/*
 * Wraps the group panel row (a tr element) of a mobile grid and exposes the button that shows its
 * groups. The locator matches any tr whose class contains "rgGroupPanelRow". ShowGroups clicks a
 * matching row found inside this one and throws InvalidOperationException when none exists.
 * ExpandedMobile reads the class of the first grandchild node of that row to report whether it is
 * expanded.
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
    public class GridGroupPanelRowMobile : HtmlTableRow
    {

        private HtmlFindExpression groupPanelRowMobileLocator;

        public GridGroupPanelRowMobile() { InitializeGridGroupPanelRowMobileLocator(); }

        public GridGroupPanelRowMobile(Element element) : base(element) { InitializeGridGroupPanelRowMobileLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return this.groupPanelRowMobileLocator; }
        }

        /// <summary>
        /// Binding happens first, then ValidateControl. On failure, AssignFailed records the error
        /// and the bare rethrow keeps the original exception and stack trace for the caller.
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

        public void ShowGroups()
        {
            // The "~" in the class expression makes this a substring match, so rows with
            // additional classes still qualify.
            HtmlControl groupPanelRow = this.Find.ByAttributes<HtmlTableRow>("class=~rgGroupPanelRow");

            if (groupPanelRow == null)
            {
                throw new InvalidOperationException("Show groups button of mobile grid is not available!");
            }

            groupPanelRow.MouseClick();
        }

        public bool ExpandedMobile
        {
            get
            {
                // Walks two levels down, first child of the first child, and is true only if that
                // node's class contains "Expand" (case-sensitive).
                return this.Find.ByAttributes<HtmlTableRow>("class=~rgGroupPanelRow").ChildNodes[0].ChildNodes[0].CssClassAttributeValue.Contains("Expand");
            }
        }
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Private Methods

        private void InitializeGridGroupPanelRowMobileLocator()
        {
            groupPanelRowMobileLocator = new HtmlFindExpression("class=~rgGroupPanelRow", "tagname=tr");
        }

        #endregion
    }
}
