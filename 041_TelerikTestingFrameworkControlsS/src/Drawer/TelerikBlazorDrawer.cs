using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorDrawer"/> component.
    /// </summary>
    public class TelerikBlazorDrawer : TelerikBlazorContainerControlBase
    {
        #region Fields
        IList<TelerikBlazorDrawerItem> drawerItems;
        #endregion

        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorDrawer"/> control.
        /// </summary>
        public TelerikBlazorDrawer()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorDrawer"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorDrawer(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Gets the entire displayed items in the BlazorDrawer.
        /// </summary>
        public IList<TelerikBlazorDrawerItem> AllDrawerItems
        {
            get
            {
                // The items are found once and cached, so items added or removed later do not show
                // up until the instance is assigned again.
                if (drawerItems == null)
                {
                    drawerItems = Find.AllControls<TelerikBlazorDrawerItem>().ToList();
                }

                return drawerItems;
            }
        }

        /// <summary>
        /// Gets count of all the displayed items in BlazorDrawer. 
        /// </summary>
        public int DrawerItemsCount
        {
            get
            {
                return AllDrawerItems.Count;
            }
        }

        /// <summary>
        /// Selects the item by the given index.
        /// </summary>
        /// <param name="index">The index of the targeted item.</param>
        public void SelectByIndex(int index)
        {
            // Negative indexes pass this check and fail at the list indexer.
            if (this.DrawerItemsCount <= index)
            {
                throw new ArgumentException($"Invalid index {index}! The index is zero-based and the BlazorDrawer contains {DrawerItemsCount} items.");
            }

            this.AllDrawerItems[index].Select();
        }

        /// <summary>
        /// Selects the item by the given name.
        /// </summary>
        /// <param name="title">The title of the item to be selected.</param>
        public void SelectByText(string title)
        {
            // Titles come from InnerText and are compared exactly; when several items share a
            // title, the first one is selected.
            if (!AllDrawerItems.Any<TelerikBlazorDrawerItem>(tab => tab.Title == title))
            {
                throw new ArgumentException($"Drawer item with title: '{title}' is not present.");
            }

            AllDrawerItems.FirstOrDefault<TelerikBlazorDrawerItem>(t => t.Title == title).Select();
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik BlazorDrawer is a component composed of elements 
        /// and the control should be identifiable by its master element attributes. 
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorDrawerConstants.DrawerFindExpression);
        }
    }
}
