/*
 * Wraps a kendo-grid element and exposes its grouping state, its data rows and row selection.
 * FindItems searches the grid's descendants for KendoAngularGridDataItem controls that satisfy a
 * predicate, and it does a fresh search on every call. DataItems keeps only rows that carry the
 * item-index attribute and stores the latest result in a field. Groups and the selection methods
 * run script in the browser, reaching the grid element through ClientSideLocator.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Grid
{
    public class KendoAngularGrid : KendoAngularContainerControlBase
    {
        /// <summary>
        /// Holds the list last built by DataItems. It is overwritten on every read of that
        /// property.
        /// </summary>
        private IList<KendoAngularGridDataItem> dataItems;

        public KendoAngularGrid()
        {
        }

        public KendoAngularGrid(Element element) : base(element)
        {
        }

        public bool IsGroupable
        {
            get
            {
                // Only direct children are checked for the group panel tag.
                var childs = BaseElement.ChildNodes;

                // Verify if grid is groupable by checking if grid contains the group panel
                foreach (Element child in childs)
                {
                    if (child.TagName == KendoAngularGridConstants.KendoGridGroupPanelTag)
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
                // The script takes the k-indicator-container elements of the first group panel,
                // drops the last one through slice, and joins the trimmed text of the rest with a
                // comma and a space.
                string groups = this.OwnerBrowser.Actions.InvokeScript(@"var filters=" + ClientSideLocator +
                                           ".getElementsByTagName('kendo-grid-group-panel')[0].getElementsByClassName('k-indicator-container');" + 
                                           "  [].slice.call(filters, 0, filters.length-1).map(function(item) { return item.innerText.trim() } ).join(', ');");
                // An empty result becomes N/A before lower-casing, so a grid with no groups reads
                // as n/a.
                if (groups == "")
                {
                    groups = "N/A";
                }
                return groups.ToLower();
            }
        }

        public IList<KendoAngularGridDataItem> DataItems
        {
            get
            {
                dataItems = FindItems(delegate(KendoAngularGridDataItem item) { return item.BaseElement.ContainsAttribute(KendoAngularGridConstants.GridItemIndexAttribute); } );
                return dataItems;
            }
        }

        public int SelectedItemsCount 
        {
            get
            {
               // Each call searches the DOM again and counts the rows whose class contains
               // k-state-selected.
               return FindItems(delegate(KendoAngularGridDataItem item) { return item.IsSelected; }).Count;
            } 
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        public IList<KendoAngularGridDataItem> FindItems(Predicate<KendoAngularGridDataItem> predicate)
        {
            // The search result is copied into a new list, so callers can change the list without
            // affecting later searches.
            return new List<KendoAngularGridDataItem>(Find.AllByCustom<KendoAngularGridDataItem>(predicate));
        }

        public void ClearSelection()
        {
            CallMethod<string>("clearSelection()");
        }

        public void SelectItemByIndex(int index)
        {
            // DataItems is searched again here, so index refers to the current data rows. The
            // chosen row's sibling tag index then picks the matching tr through the script's :eq
            // selector.
            CallMethod<string>(string.Format("select({0}.tbody.find('>tr:eq({1})'))", ClientSideLocator, DataItems[index].BaseElement.AbsoluteSiblingTagIndex));
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(KendoAngularGridConstants.ElementFindExpression);
        }
    }
}
