/*
 * Wraps one group item in a lighter grid's group panel, a span whose class contains "rgGroupItem".
 * Its name, ungroup button and sort button are each looked up on first use and cached in fields.
 * AssignElement clears all four caches after a successful binding, so a wrapper rebound to another
 * element never reuses lookups from the previous one. Ungroup and Sort click the cached buttons.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class GroupPanelItemLite : HtmlSpan
    {
        private HtmlFindExpression groupItemLocator;
        private HtmlButton ungroupButton;
        private HtmlButton sortButton;
        private string groupFieldName;
        private Element groupItem;

        public GroupPanelItemLite() { InitializeGroupPanelItemLiteLocator(); }

        public GroupPanelItemLite(Element element) : base(element) { InitializeGroupPanelItemLiteLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return groupItemLocator; }
        }

        /// <summary>
        /// The position among sibling elements with the same tag, taken from the base element.
        /// </summary>
        public int Index
        {
            get { return BaseElement.AbsoluteSiblingTagIndex; }
        }

        public string Name
        {
            get
            {
                // Cached on first read. It keeps the text before the first '&'; an inner text of
                // "Country&x" gives "Country", and text with no '&' is returned whole.
                if (groupFieldName == null)
                {
                    groupFieldName = GroupItem.InnerText.Split('&')[0];
                 }
                return groupFieldName;
            }
        }

        #region Private Properties

        /// <summary>
        /// Found once by a class containing "rgGroupItem" and reused until AssignElement clears it.
        /// </summary>
        private Element GroupItem
        {
            get
            {
                if (groupItem == null)
                {
                    groupItem = Find.ByAttributes(string.Format("class=~{0}", "rgGroupItem"));
                }
                return groupItem;
            }
        }

        private HtmlButton UngroupButton
        {
            get
            {
                if (ungroupButton == null)
                {
                    ungroupButton = Find.ByAttributes<HtmlButton>(string.Format("class=~{0}", "rgUngroup"));
                }
                return ungroupButton;
            }
        }

        private HtmlButton SortButton
        {
            get
            {
                if (sortButton == null)
                {
                    sortButton = Find.ByAttributes<HtmlButton>(string.Format("class=~{0}", "rgSort"));
                }
                return sortButton;
            }
        }
        #endregion

        #region Public Methods

        public void Ungroup()
        {
            // Uses the cached button, which is found by a class containing "rgUngroup"; Sort does
            // the same with "rgSort".
            UngroupButton.Click();
        }

        public void Sort()
        {
            SortButton.Click();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // The caches are cleared only when validation passes. A failure is reported
                // through AssignFailed and rethrown.
                if (ValidateControl())
                {
                    groupItem = null;
                    sortButton = null;
                    ungroupButton = null;
                    groupFieldName = null;
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        #endregion

        #region Private Methods

        private void InitializeGroupPanelItemLiteLocator()
        {
            // Both the class substring and the span tag must match.
            groupItemLocator = new HtmlFindExpression("class=~rgGroupItem", "tagname=span");
        }

        #endregion
    }
}
