using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.List
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorList"/> component.
    /// </summary>
    public class TelerikBlazorList : TelerikBlazorContainerControlBase
    {
        #region Fields
        TelerikBlazorListDefaultItem defaultItem;
        HtmlControl itemScroller;
        #endregion

        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorList"/> control.
        /// </summary>
        public TelerikBlazorList()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorList"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorList(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Finds all the items which meet the given priority.
        /// </summary>
        /// <param name="predicate">Lambda expression to evaluate on each displayed item.</param>
        /// <returns>List with found items.</returns>
        public IList<TelerikBlazorListItem> FindItems(Func<TelerikBlazorListItem, bool> predicate)
        {
            // Each call reads Items again and searches the live DOM, so the result is a snapshot
            // taken at that moment.
            return new List<TelerikBlazorListItem>(Items.Where(predicate));
        }

        /// <summary>
        /// Returns a list of all the selected items.
        /// </summary>
        public IList<TelerikBlazorListItem> SelectedItemsList
        {
            get
            {
                return FindItems(item => { return item.IsSelected; });
            }
        }

        /// <summary>
        /// Gets the number of selected items.
        /// </summary>
        public int SelectedItemsCount
        {
            get
            {
                return Items.Count(item => { return item.IsSelected; });
            }
        }

        /// <summary>
        /// Gets the number of all items.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                // Items throws if itemScroller is null, so the null-coalescing here only covers a
                // null list.
                return Items?.Count ?? 0;
            }
        }

        /// <summary>
        /// Gets the items displayed after opening the control.
        /// </summary>
        IList<TelerikBlazorListItem> Items
        {
            get
            {
                // itemScroller is null when its lookup failed in AssignElement, and this line then
                // throws.
                return itemScroller.Find.AllControls<TelerikBlazorListItem>().ToList();
            }
        }

        /// <summary>
        /// Selects a list item by index.
        /// </summary>
        /// <param name="index">Index of the item to be selected. Zero-based.</param>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void SelectItemByIndex(int index, bool simulateRealClick)
        {
            // A negative index is not caught here and fails when the list is indexed.
            if (Items.Count <= index)
            {
                // Items is read again for the message, so the count shown may differ from the one
                // that was checked.
                throw new ArgumentException($"Invalid index {index}! The index is zero-based and the list contains {Items.Count} items.");
            }

            Items[index].Select(simulateRealClick);
        }

        /// <summary>
        /// Selects a list item by a given text.
        /// </summary>
        /// <param name="text">Text of the item to be selected.</param>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void SelectItemByText(string text, bool simulateRealClick)
        {
            // The match is an exact, case-sensitive compare on InnerText; the first matching item
            // wins.
            TelerikBlazorListItem item = Items.FirstOrDefault(i => i.InnerText == text);
            if (item == null)
            {
                throw new ArgumentException($"Item with text {text} is not available to select.");
            }

            item.Select(simulateRealClick);
        }

        /// <summary>
        /// Selects the default item.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void SelectDefaultItem(bool simulateRealClick)
        {
            // If null - we are in strict single mode (the default item is displayed only when the popup is opened).
            if (defaultItem != null)
            {
                // Update the control - to contain the item and set the state properly.
                defaultItem.Refresh();

                defaultItem.Select(simulateRealClick);
            }
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik combo box is a component composed of elements 
        /// and the control should be identifiable by its master element attributes. 
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                try
                {
                    // This lookup is searched inside this control, so it is null or throws when
                    // the option label is absent.
                    defaultItem = Find.ByExpression<TelerikBlazorListDefaultItem>(TelerikBlazorListConstants.ListOptionFindExpression);
                }
                catch (Exception)
                {
                    // This should be ignored since the BlazorDefaultItem might not exist on the page 
                    // (strict mode - will only be rendered if popup is open)
                }

                try
                {
                    itemScroller = Find.ByExpression<HtmlControl>(TelerikBlazorListConstants.ListScrollerFindExpression);
                }
                catch (Exception ex)
                {
                    // The scroller is required, since every item query goes through it.
                    AssignFailed(ex);
                }
            }
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression matchExpression;

            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListConstants.ListFindExpression);
            }
            else
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListConstants.R32021ListFindExpression);
            }

            // The list must sit directly under the animation container, at offset -1.
            HierarchyConstraint listHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListHierarchyConstraint), new int[] { -1 });
            matchExpression.AddHierarchyConstraint(listHierarchyConstraint);
            this.matchExpression = matchExpression;
        }

        /// <summary>
        /// This always uses the older find expression, whatever components version is set.
        /// </summary>
        internal static HtmlFindExpression CreateFindExpression()
        {
            var findExpression = new HtmlFindExpression(TelerikBlazorListConstants.ListFindExpression);
            var listHierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorListConstants.ListHierarchyConstraint), new int[] { -1 });
            findExpression.AddHierarchyConstraint(listHierarchyConstraint);

            return findExpression;
        }
    }
}
