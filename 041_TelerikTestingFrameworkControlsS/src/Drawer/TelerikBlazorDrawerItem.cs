using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorDrawerItem"/> component.
    /// </summary>
    public class TelerikBlazorDrawerItem : TelerikBlazorContainerControlBase
    {
        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorDrawerItem"/> control.
        /// </summary>
        public TelerikBlazorDrawerItem()
            : base()
        { }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorDrawerItem"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorDrawerItem(Element element)
            : base(element)
        { }
        #endregion

        /// <summary>
        /// Gets the title of the item.
        /// </summary>
        public new string Title
        {
            get
            {
                return InnerText;
            }
        }

        /// <summary>
        /// Gets whether ths item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // The threshold here is 9997, lower than the 10000 used elsewhere, so the drawer
                // switches to the k-state-selected class at an earlier version.
                if ((int)TelerikComponentsVersion < 9997)
                {
                    // The check runs in the browser as a substring test on className.
                    return GetValue<bool>($"className.indexOf('{TelerikBlazorDrawerConstants.CssSelectedItem}') != -1");
                }
                else
                {
                    return GetValue<bool>($"className.indexOf('{TelerikBlazorDrawerConstants.R22022CssSelectedItem}') != -1");
                }
            }
        }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        public int Index
        {
            get
            {
                int returnedIndex;
                // A missing or non-numeric data-index attribute yields -1.
                if (int.TryParse(BaseElement.GetAttributeValueOrEmpty("data-index"), out returnedIndex))
                {
                    return returnedIndex;
                }

                return -1;
            }
        }

        /// <summary>
        /// Clicks on the element.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        public void Select(bool simulateRealClick = false)
        {
            if (simulateRealClick)
            {
                MouseClick();
            }
            else
            {
                Click();
            }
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
            matchExpression = new HtmlFindExpression(TelerikBlazorDrawerConstants.DrawerItemFindExpression);
        }
    }
}
