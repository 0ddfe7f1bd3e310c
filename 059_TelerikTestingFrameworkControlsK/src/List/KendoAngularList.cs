/*
 * Wraps a kendo-list element so tests can count, filter and select its items. Every member goes
 * through the private Items property, which runs a new search for KendoAngularListItem controls on
 * each access. Results therefore match the current page, but each read queries the browser again.
 * The selection methods pick one item from that fresh list and pass the click to
 * KendoAngularListItem.Select.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Telerik.TestingFramework.Controls.KendoUI.Angular.List
{
    public class KendoAngularList : KendoAngularContainerControlBase
    {
        public KendoAngularList(): base()
        {
        }

        public KendoAngularList(Element element) : base(element)
        {            
        }

        public IList<KendoAngularListItem> FindItems(Func<KendoAngularListItem, bool> predicate)
        {
            // Where applies the predicate lazily, and the result is then copied into a new list.
            var resultItems = Items.Where(predicate);
            return new List<KendoAngularListItem>(resultItems);
        }

        public IList<KendoAngularListItem> SelectedItemsList 
        {
            get
            {
                return FindItems(item => item.IsSelected);
            }
        }
        public int SelectedItemsCount
        {
            get 
            { 
                // Items is read once into a local, so the count runs over a single search.
                var items=Items;
                return  items.Count(item => item.IsSelected);
            }
        }

        public int FocusedItemsCount
        {
            get
            {
                var items = Items;
                return items.Count(item => item.IsFocused);
            }
        }

        public int ItemsCount
        {
            get { 
                return Items?.Count??0;
            }
        }

        private IList<KendoAngularListItem> Items
        {
            // AllControls searches this element's descendants for controls that match
            // KendoAngularListItem's match expression.
            get { return this.Find.AllControls<KendoAngularListItem>().ToList(); }
        }

        public void SelectItemByIndex(int index, bool simulateRealClick)
        {
            var items = Items;
            // An index equal to or above the count throws ArgumentException. For example, with
            // three items index 3 is rejected and index 2 selects the last item.
            if (items.Count <= index)
                throw new ArgumentException(string.Format("Invalid index {0}! The index is zero-based and the list contains {1} items.", index, items.Count));

            items[index].Select(simulateRealClick);
        }

        public void SelectItemByText(string text, bool simulateRealClick)
        {
            var items = Items;
            // Compares the raw InnerText with ordinal equality and no trimming, and takes the
            // first match when several items share the text.
            var itemToSelect = items.FirstOrDefault(item => item.InnerText == text);

            if (itemToSelect == null)
                throw new ArgumentException("Item with text " + text + " is not available to select.");

            itemToSelect.Select(simulateRealClick);
        }

        public void SelectItemByValue(string value, bool simulateRealClick)
        {
            var items = Items;
            // Item values come from GetValueFromId, which returns an empty string rather than
            // null, so a null value argument matches no item.
            var itemToSelect = items.FirstOrDefault(item => string.Equals(item.Value, value));

            if (itemToSelect == null)
                throw new ArgumentException("Item with value " + value + " is not available to select.");

            itemToSelect.Select(simulateRealClick);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression("tagname=kendo-list");
        }
    }
}
