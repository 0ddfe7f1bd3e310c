/*
 * Wraps a Telerik Blazor grid element for browser tests and reads its grouping, sorting, selection
 * and rows from the live DOM or from scripts run in the owner browser. FindItems returns rows as
 * TelerikBlazorGridDataItem objects, and DataItems narrows them to rows that carry the row index
 * attribute. SortBy clicks a header title and then refreshes, so later reads see the new order.
 * The read-only properties report "n/a" when the grid has no grouping header or no sorted column.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid
{
    public partial class TelerikBlazorGrid : TelerikBlazorContainerControlBase
    {
        public TelerikBlazorGrid() : base() { }

        public TelerikBlazorGrid(Element element) : base(element) { }

        public bool IsGroupable
        {
            get
            {

                // Only the direct child nodes of the grid root are checked, so a grouping header
                // nested deeper is not found. A child whose class list merely contains the
                // grouping header class also counts.
                foreach (Element child in this.BaseElement.ChildNodes)
                {
                    if (child.CssClassAttributeValue.Contains(TelerikBlazorGridConstants.BlazorGridGroupingHeaderClass))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string Groups
        {
            get
            {
                // Without a grouping header the script would index an empty collection, so the
                // placeholder is returned first.
                if (!IsGroupable)
                {
                    return "n/a";
                }

                // The script takes every indicator container in the first grouping header, drops
                // the last one with slice(0, length-1) and joins the trimmed texts. With three
                // containers whose first two read "Name" and "City", it yields "Name, City".
                string getGroupsScript = "var filters=" + ClientSideLocator + ".getElementsByClassName('k-grouping-header')[0]" +
                                               ".getElementsByClassName('k-indicator-container');" +
                                               "  [].slice.call(filters, 0, filters.length-1)" +
                                               ".map(function(item) { return item.innerText.trim() } ).join(', ');";

                var result = this.OwnerBrowser.Actions.InvokeScript(getGroupsScript);

                // An empty join means no groups, so it gets the same placeholder as a grid that
                // cannot be grouped.
                if (result == "")
                {
                    result = "n/a";
                }

                // Lowercasing lets callers compare group names without matching case; the
                // placeholder is unchanged by it.
                return result.ToLower();
            }
        }

        public IList<TelerikBlazorGridDataItem> DataItems
        {
            get
            {
                // Found rows without the row index attribute are skipped, which leaves only data
                // rows.
                return this.FindItems(delegate (TelerikBlazorGridDataItem item)
                {
                    return item.BaseElement.ContainsAttribute( TelerikBlazorGridConstants.GridItemIndexAttribute );
                });
            }
        }

        /// <summary>
        /// The "|" splits the search into steps. The first step finds the element whose class is
        /// exactly k-grid-header. Inside it, the second finds a span whose class contains
        /// k-column-title and whose text equals the given column name exactly.
        /// </summary>
        public void SortBy(string sortByColumn)
        {
            (this.Find.ByExpression(
                    "class=k-grid-header",
                    "|",
                    "class=~k-column-title",
                    "textContent=" + sortByColumn).As<HtmlSpan>()).Click();

            // Refresh re-reads the grid after the click so later reads reflect the new sort.
            this.Refresh();
        }

        public int SelectedItemsCount
        {
            get
            {
                // Releases before R22022 mark selected rows with k-selected, later ones with
                // k-state-selected. The count is the number of matching table rows, and 0 is
                // passed to GetValue as its fallback.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    return this.GetValue<int>("querySelectorAll('tr.k-selected').length", 0);
                }
                else
                {
                    return this.GetValue<int>("querySelectorAll('tr.k-state-selected').length", 0);
                }
            }
        }

        public string SortedAscendingBy
        {
            get
            {
                // Searches the header for a th whose class contains k-header and whose aria-sort
                // is ascending, then for the column title inside it.
                Element sortedByColumn = this.Find.ByExpression(
                    "class=k-grid-header",
                    "|",
                    "class=~k-header",
                    "aria-sort=ascending",
                    "tagName=th",
                    "|",
                    "class=~k-column-title");

                return (sortedByColumn != null ? sortedByColumn.TextContent : "n/a");
            }
        }

        public string SortedDescendingBy
        {
            get
            {
                // Same search as SortedAscendingBy, but for aria-sort descending; with no such
                // column the placeholder is returned.
                Element sortedByColumn = this.Find.ByExpression(
                    "class=k-grid-header",
                    "|",
                    "class=~k-header",
                    "aria-sort=descending",
                    "tagName=th",
                    "|",
                    "class=~k-column-title");

                return (sortedByColumn != null ? sortedByColumn.TextContent : "n/a");
            }
        }

        public override void AssignElement(Element e)
        {
            // Validation runs after the base assignment, once the element is set.
            base.AssignElement(e);

            this.ValidateControl();
        }

        public IList<TelerikBlazorGridDataItem> FindItems(Predicate<TelerikBlazorGridDataItem> predicate)
        {
            // Copies the matches into a new list so callers get an indexable IList.
            return new List<TelerikBlazorGridDataItem>(this.Find.AllByCustom(predicate));
        }

        protected override void InitializeMatchExpression()
        {
            // The grid is matched by the class rules in GridFindExpression, which leave out
            // elements with the k-grid-pager class.
            matchExpression = new HtmlFindExpression(TelerikBlazorGridConstants.GridFindExpression);
        }
    }
}
