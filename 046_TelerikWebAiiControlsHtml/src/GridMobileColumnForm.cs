/*
 * Drives the mobile column form of a grid, a div whose class contains "rgMobileMenu
 * rgMobileColumnForm". Each action method looks up one button or link inside the form, clicks it,
 * and throws InvalidOperationException when the lookup returns null. The actions cover back,
 * apply, sorting, grouping, the filter menu, the columns menu and freezing. Visibility is read by
 * running get_visible() through CallMethod rather than from the DOM. The wrapper holds no state
 * other than its locator, so the actions can be called in any order that the page itself allows.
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
    public class GridMobileColumnForm : HtmlDiv
    {

        private HtmlFindExpression columnFormLocator;

        public GridMobileColumnForm() { InitializeColumnMobileItemLocator(); }

        public GridMobileColumnForm(Element element) : base(element) { InitializeColumnMobileItemLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return this.columnFormLocator; }
        }


        /// <summary>
        /// Builds a $find call from the element's ID; for an ID of "Grid1_ColumnForm" this gives
        /// $find('Grid1_ColumnForm').
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }


        /// <summary>
        /// ValidateControl runs after the base binding. A failure is passed to AssignFailed and
        /// rethrown unchanged, so a bad element never leaves the wrapper silently bound.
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

        public void BackButtonMobileFormClick()
        {
            // Uses a custom predicate because the match is a plain substring test on the class
            // text. Any element whose class contains "rgBack", such as "rgBackButton", qualifies,
            // and the first match found is converted to HtmlButton.
            HtmlControl backButton = Find.ByCustom(new Predicate<Element>(
                               delegate(Element button) { return button.CssClassAttributeValue.Contains("rgBack"); })).As<HtmlButton>();

            if (backButton == null)
            {
                throw new InvalidOperationException("Back button of mobile column form is not available!");
            }

            backButton.MouseClick();
        }

        public void ApplyButtonMobileFormClick()
        {
            // Same pattern as the back button, but it looks for "rgDone" in the class text.
            HtmlControl backButton = Find.ByCustom(new Predicate<Element>(
                               delegate(Element button) { return button.CssClassAttributeValue.Contains("rgDone"); })).As<HtmlButton>();

            if (backButton == null)
            {
                throw new InvalidOperationException("Apply button of mobile column form is not available!");
            }

            backButton.MouseClick();
        }

        public bool isGridMobileColumnFormVisible
        {
            get
            {
                // Returns the boolean that get_visible() yields through CallMethod, so the answer
                // comes from the script side, not from the element's style.
                return this.CallMethod<bool>("get_visible()");
            }
        }

        public void SortAsc()
        {
            // The three sort methods differ only in the last class token they require; each needs
            // "rgButtonSort" together with its own suffix, matched as a substring.
            HtmlControl sortAscButton = this.Find.ByAttributes<HtmlAnchor>("class=~rgButtonSort rgButtonSortAsc");

            if (sortAscButton == null)
            {
                throw new InvalidOperationException("Sort Ascending button of mobile column form is not available!");
            }

            sortAscButton.MouseClick();
        }

        public void SortDesc()
        {
            HtmlControl sortDescButton = this.Find.ByAttributes<HtmlAnchor>("class=~rgButtonSort rgButtonSortDesc");

            if (sortDescButton == null)
            {
                throw new InvalidOperationException("Sort Descending button of mobile column form is not available!");
            }

            sortDescButton.MouseClick();
        }

        public void ClearSorting()
        {
            HtmlControl clearSortButton = this.Find.ByAttributes<HtmlAnchor>("class=~rgButtonSort rgButtonSortClear");

            if (clearSortButton == null)
            {
                throw new InvalidOperationException("Clear Sorting button of mobile column form is not available!");
            }

            clearSortButton.MouseClick();
        }

        public void GroupBy()
        {
            HtmlControl groupButton = this.Find.ByAttributes<HtmlAnchor>("class=~rgButton rgButtonGroup");

            if (groupButton == null)
            {
                throw new InvalidOperationException("Group by button of mobile column form is not available!");
            }

            groupButton.MouseClick();
        }

        public void FilterMenuOpen()
        {
            // Only "rgFilter" is required, as a substring of the class, and the element must be an
            // anchor.
            HtmlControl filterMenuButton = this.Find.ByAttributes<HtmlAnchor>("class=~rgFilter");

            if (filterMenuButton == null)
            {
                throw new InvalidOperationException("Filter button of mobile column form is not available!");
            }

            filterMenuButton.MouseClick();
        }

        public void ColumnsMenuOpen()
        {
            HtmlControl columnsMenu = this.Find.ByAttributes<HtmlAnchor>("class=~rgColumns");

            if (columnsMenu == null)
            {
                throw new InvalidOperationException("Columns button of mobile column form is not available!");
            }

            columnsMenu.MouseClick();
        }

        public void FreezeColumn()
        {
            // Unlike the other actions, the freeze control is located as a span, not as an anchor
            // or a button.
            HtmlControl freezeButton = this.Find.ByAttributes<HtmlSpan>("class=~rgButton rgFreeze");

            if (freezeButton == null)
            {
                throw new InvalidOperationException("Freeze button of mobile column form is not available!");
            }

            freezeButton.MouseClick();
        }
        #region Private Methods

        private void InitializeColumnMobileItemLocator()
        {
            // Restricting the tag name to div keeps other elements that carry the same class
            // substring from matching.
            columnFormLocator = new HtmlFindExpression("class=~rgMobileMenu rgMobileColumnForm", "tagname=div");
        }

        #endregion
    }
}
