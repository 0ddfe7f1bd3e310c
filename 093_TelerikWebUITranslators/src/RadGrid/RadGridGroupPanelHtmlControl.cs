using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Wraps the grid's group panel. groupsHeaderRow is null until AssignElement finds a group item
    /// cell.
    /// </summary>
    public class RadGridGroupPanelHtmlControl : HtmlDiv
    {
        private FindParam groupPanelLocator;
        private HtmlTableRow groupsHeaderRow;
        
        public RadGridGroupPanelHtmlControl()
            : base()
        {
            InitializeGridGroupPanelLocator();
        }

        public RadGridGroupPanelHtmlControl(Element element)
            : base(element)
        {
            InitializeGridGroupPanelLocator();
        }

        public override FindParam Locator
        {
            get { return groupPanelLocator; }
        }

        public string GroupItems
        {
            get 
            {
                string groups = string.Empty;
                // With no header row, the result is empty.
                if (groupsHeaderRow == null)
                {
                    return groups;
                }
                foreach (HtmlTableCell groupItem in 
                            groupsHeaderRow.Find.AllByAttributes<HtmlTableCell>("class=~GroupPanelItems_"))
                {
                    // Builds a quoted, comma-separated list. For example, cells A and B give
                    // "'A','B',", and the trailing comma is trimmed below.
                    groups += '\'' + groupItem.InnerText.Replace("&nbsp;", string.Empty) + "',";
                }
                // If the row has no matching cells, groups is empty and Substring(0, -1) throws.
                return groups.Substring(0, groups.Length - 1);
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    Element groupsHeader = this.Find.ByAttributes(
                                                string.Format("class=~{0}", "GroupPanelItems_"));
                    if (groupsHeader != null)
                    {
                        // The header row is taken as the parent of the first matching item cell.
                        groupsHeaderRow = groupsHeader.Parent.As<HtmlTableRow>();
                    }
                }
            }
            catch (Exception e1)
            {
                // Reports the failure to the framework before rethrowing.
                AssignFailed(e1);
                throw;
            }
        }

        /// <summary>
        /// Merthod to invoke the click of the 'sort' button for a group panel item.
        /// </summary>
        /// <param name="name">Name of the group panel item. Invokes sorting on the first occurance of the '
        /// name' value.</param>
        public void Sort(string name)
        {
            // Matches on a substring, so "Name" can hit "LastName". The first match wins. If
            // groupsHeaderRow is null, this throws before any lookup.
            HtmlTableCell cell = groupsHeaderRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cellObject) { return cellObject.InnerText.Contains(name); });
            if (cell == null)
            {
                throw new ArgumentException("Cannot find a field name '" + name + "'!");
            }
            cell.Find.ByAttributes<HtmlInputButton>(string.Format("class=~{0}", "rgSort")).Click();
        }

        /// <summary>
        /// Merthod to invoke the click of the 'sort' button for a group panel item.
        /// </summary>
        /// <param name="index">The index of the group panel item. This method invokes 
        /// sorting on the nth. item, where n is the 'index' parameter.</param>
        public void Sort(int index)
        {
            // Indexes over all cells in the row, not only the group item cells. A negative index
            // is not rejected here.
            List<HtmlTableCell> items = groupsHeaderRow.Cells;
            if (items.Count <= index)
            {
                throw new ArgumentException("Groups count is only '" + items.Count + "'!");
            }
            items[index].Find.ByAttributes<HtmlInputButton>(string.Format("class=~{0}",
                                                            "rgSort")).Click();
        }

        /// <summary>
        /// Merthod to drag the group panel item out of the panel to ungrop by that group.
        /// </summary>
        /// <param name="name">Name of the group panel item.</param>
        public void DragToUngroup(string name)
        {
            HtmlTableCell cell = groupsHeaderRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cellObject)
                {
                    return cellObject.InnerText.Contains(name);
                });
            if (cell == null)
            {
                throw new ArgumentException("Cannot find a field name '" + name + "'!");
            }

            // The grid header row is found through the parent div of the panel, via the first cell
            // whose class contains "GridHeader_".
            HtmlTableRow gridHeaderRow = this.Parent<HtmlDiv>().Find.ByAttributes<HtmlTableCell>(
                                        "class=~GridHeader_")
                                            .Parent<HtmlTableRow>();
            HtmlTableCell targetCell = gridHeaderRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cellObject)
                {
                    return cellObject.InnerText.Contains(name);
                });

            // When a header cell with the same text exists, the drag drops onto it; otherwise it
            // drops onto the header row itself.
            if (targetCell != null)
            {
                cell.DragTo(targetCell);
            }
            else
            {
                cell.DragTo(gridHeaderRow);
            }
        }

        #region Helpers

        private void InitializeGridGroupPanelLocator()
        {
            groupPanelLocator = new FindParam(string.Format("id=~{0}", "_GroupPanel"));
            groupPanelLocator.TagName = "div";
        }

        #endregion
    }
}
