using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A custom control that represents Telerik's RadGrid Group.
    /// <seealso cref="Telerik.WebAii.Controls.Html.RadGrid"/>
    /// </summary>
    public class GridGroupPanel : HtmlDiv
    {
        #region Fields (4)

        private HtmlFindExpression groupPanelLocator;
        private HtmlTableRow groupsHeaderRow;
        private HtmlDiv groupsHeaderDiv;
        private IList<GridGroupPanelItem> groupPanelItems;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructs a RadGrid Group.
        /// </summary>
        public GridGroupPanel()
        {
            // The locator must be set in both constructors, because LocatorExpression returns it
            // and would otherwise be null.
            InitializeGridGroupPanelLocator();
        }

        /// <summary>
        /// Create the RadGrid Group by using an Element.
        /// </summary>
        /// <param name="element"></param>
        public GridGroupPanel(Element element)
            : base(element)
        {
            InitializeGridGroupPanelLocator();
        }

        #endregion Constructors

        /// <summary>
        /// Overrides control's LocatorExpression so you can make use of control.Find, faster.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return groupPanelLocator; }
        }

        /// <summary>
        /// Outputs the text of the group panel in a string
        /// </summary>
        [Obsolete("Use the GroupFieldNames property")]
        public string GroupItems
        {
            get
            {
                string items = string.Empty;
                // Neither header is set until AssignElement has found an rgGroupItem element, so
                // an unassigned panel or a panel with no groups gives an empty string.
                if (groupsHeaderRow == null && groupsHeaderDiv == null)
                {
                    return items;
                }

                if (groupsHeaderRow == null)
                {
                    foreach (HtmlSpan cell in groupsHeaderDiv.Find.AllByAttributes<HtmlSpan>("class=~rgGroupItem"))
                    {
                        items += "'" + cell.InnerText.Replace("&nbsp;", " ") + "',";
                    }
                    // The trailing comma is cut off here. If the div holds no rgGroupItem cells,
                    // items stays empty and Substring(0, -1) throws.
                    return items.Substring(0, items.Length - 1);
                }

                foreach (HtmlTableCell cell in groupsHeaderRow.Find.AllByAttributes<HtmlTableCell>("class=~rgGroupItem"))
                {
                    items += "'" + cell.InnerText.Replace("&nbsp;", " ") + "',";
                }

                // Two cells "A" and "B" give "'A','B',", which is cut to "'A','B'". With no
                // matching cells this throws the same way.
                return items.Substring(0, items.Length - 1);
            }
        }

        /// <summary>
        /// Outputs the text of the group panel in a string
        /// </summary>
        public string GroupFieldNames
        {
            get
            {
                string items = string.Empty;
                if (groupsHeaderRow == null && groupsHeaderDiv == null)
                {
                    return items;
                }

                // Span markup is found only when the first rgGroupItem element was a span. In that
                // case AssignElement sets the div and leaves the row null.
                if (groupsHeaderRow == null)
                {
                    foreach (HtmlSpan cell in groupsHeaderDiv.Find.AllByAttributes<HtmlSpan>("class=~rgGroupItem"))
                    {
                        // Unlike GroupItems, the non-breaking space entity is removed rather than
                        // turned into a space, and items are separated by a comma and a space.
                        items += "'" + cell.InnerText.Replace("&nbsp;", string.Empty) + "', ";
                    }
                    // The trailing ", " is cut off, so "A" and "B" give "'A', 'B'". With no spans
                    // the length is 0 and Substring(0, -2) throws.
                    return items.Substring(0, items.Length - 2);
                }

                foreach (HtmlTableCell cell in groupsHeaderRow.Find.AllByAttributes<HtmlTableCell>("class=~rgGroupItem"))
                {
                    items += "'" + cell.InnerText.Replace("&nbsp;", string.Empty) + "', ";
                }

                return items.Substring(0, items.Length - 2);
            }
        }

        /// <summary>
        /// RO -  List of all Group Item controls in the form 
        /// </summary>
        public IList<GridGroupPanelItem> Items
        {
            get
            {
                // The list is built on first access and cached. AssignElement resets it to null so
                // it is rebuilt against the new element.
                if (groupPanelItems == null)
                {
                    groupPanelItems = new List<GridGroupPanelItem>(this.Find.AllControls<GridGroupPanelItem>());
                }

                return groupPanelItems;
            }
        }

        #region Assign

        /// <summary>
        /// Assigns an html element to the html control calling this method. 
        /// Due to the flexible Web Control architecture, this method addition allows the ability
        /// to wrap any html element with the control casting. (Example An HtmlImage being wrapped
        /// by an HtmlButton.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    // this.Element is an Html Control
                    groupPanelItems = null;
                    groupsHeaderRow = null;
                    groupsHeaderDiv = null;

                    // Only the first rgGroupItem is checked. Its tag decides which markup the
                    // whole panel is taken to use.
                    Element items = Find.ByAttributes(string.Format("class=~{0}", "rgGroupItem"));
                    if (items != null)
                    {
                        string tagName = items.TagName;
                        if (tagName == "span")
                        {
                            // The span's grandparent is taken as the header div. The other
                            // properties search from there, so this depth must match the markup.
                            groupsHeaderDiv = items.Parent.Parent.As<HtmlDiv>();
                        }
                        else
                        {
                            // Both fields were cleared above, so only the header for the
                            // current markup is set.
                            groupsHeaderRow = items.Parent.As<HtmlTableRow>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                // The exception is rethrown after AssignFailed, so a failed assignment still
                // surfaces to the caller.
                throw;
            }
        }

        #endregion Assign

        #region Asserts

        /// <summary>
        /// Provides a list of assert methods to verify different control states.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        /// <summary>
        /// Sorts the rows by a specific group item.
        /// </summary>
        /// <param name="name">The name of the group item to sort by.</param>
        public void Sort(string name)
        {
            // This method only works with table-row markup. The match is on a substring, so a name
            // that is part of a longer field name can pick the wrong cell.
            HtmlControl headerToClick = groupsHeaderRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cell)
                {
                    return cell.InnerText.Contains(name);
                });

            if (headerToClick == null)
            {
                throw new ArgumentException("Cannot find a field name '" + name + "'!");
            }

            CommonHelper.GetControl(headerToClick.Find.ByAttributes("class=~rgSort")).Click();
        }

        /// <summary>
        /// Sort the GridGroupPanel by a particular index.
        /// </summary>
        /// <param name="index">Zero-based index.</param>
        public void Sort(int index)
        {
            List<HtmlTableCell> cells = groupsHeaderRow.Cells;
            // A negative index passes this check and fails at the indexer instead.
            if (cells.Count <= index)
            {
                throw new ArgumentException("Groups count is only '" + cells.Count.ToString() + "'!");
            }

            // The index counts every cell in the row, not only cells carrying the rgGroupItem
            // class.
            CommonHelper.GetControl(cells[index].Find.ByAttributes("class=~rgSort")).Click();
        }

        /// <summary>
        /// Drags a group item from the GroupPanel back to the grid's header.
        /// </summary>
        /// <param name="name">The name of the group item to ungroup.</param>
        public void DragToUngroup(string name)
        {
            // groupsHeaderRow is null for span markup or before assignment, so this call requires
            // table markup.
            HtmlTableCell headerToClick = groupsHeaderRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cell)
                {
                    return cell.InnerText.Contains(name);
                });

            if (headerToClick == null)
            {
                throw new ArgumentException("Cannot find a field name '" + name + "'!");
            }

            // get grid 
            HtmlTableRow topRow =
                this.Parent<HtmlDiv>().Find.ByAttributes<HtmlTableCell>("class=rgHeader").Parent<HtmlTableRow>();


            // The match is again on a substring. When no header cell contains the name, the drop
            // falls back to the header row as a whole.
            HtmlTableCell targetCell = topRow.Find.ByCustom<HtmlTableCell>(
                delegate(HtmlTableCell cell)
                {
                    return cell.InnerText.Contains(name);
                });
            // if target exists - DRAGO ON TARGET
            if (targetCell != null)
            {
                headerToClick.DragTo(targetCell);
            }
            // else DRAGO ON THE HEADER ROW
            else
            {
                headerToClick.DragTo(topRow);
            }
        }

        /// <summary>
        /// Initializes the GridGroupPanel locator.
        /// </summary>
        private void InitializeGridGroupPanelLocator()
        {
            // _GroupPanel_187
            groupPanelLocator = new HtmlFindExpression(new string[] { "id=~_GroupPanel", "id=!LightweightGroup", "tagname=div" });
        }

    }
}
