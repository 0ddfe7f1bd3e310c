using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Light render-mode item that hides the base Items, Click and Navigate with its own versions;
    /// calls made through a base reference run the base code.
    /// </summary>
    public class RadLightMenuItem : RadMenuItem
    {
        private IFindExpression expressionList;
        private string menuId;
        private HtmlSpan linkElement;
        /// <summary>
        /// Kept apart from the base class's private list; AssignElement resets only this one.
        /// </summary>
        private IList<RadLightMenuItem> itemsList;

        public RadLightMenuItem()
        {
            InitializeMenuItemLocator();
        }

        public RadLightMenuItem(Element element) : base(element)
        {
            InitializeMenuItemLocator();
        }

        #region Overridden Properties

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether this instance has children.
        /// </summary>
        public bool HasChildren
        {
            // Building Items throws when the search returns nothing, because RemoveAt(0) needs one
            // element.
            get { return (Items.Count == 0) ? false : true; }
        }

        /// <summary>
        /// Gets the items of the item.
        /// </summary>
        public new IList<RadLightMenuItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    itemsList = new List<RadLightMenuItem>(Find.AllControls<RadLightMenuItem>());
                    // The first match is this item itself, so it is removed.
                    itemsList.RemoveAt(0); //Since the initial element is the menu Item
                }

                return itemsList;
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Clicks the item.
        /// </summary>
        public void Click()
        {
            if (ShouldNavigate)
            {
                Navigate(false);
            }
            else
            {
                // linkElement is set only in this class's AssignElement; if the rmLink lookup
                // failed, it is null here and the click throws.
                linkElement.Click();
            }
        }

        /// <summary>
        /// Clicks and navigates to the item.        
        /// </summary>
        public void Navigate()
        {
            Navigate(true);
        }

        /// <summary>
        /// Clicks and ensures if navigating to the item.
        /// </summary>
        /// <param name="ensureShouldNavigate">Throws exceptiosn if cannot navigate</param>
        public new void Navigate(bool ensureShouldNavigate)
        {
            if (!Visible)
            {
                throw new InvalidOperationException("Cannot perform an action on the item while hidden. Please make sure it is visible first!");
            }

            // Without ensuring, the item is clicked and the method returns whether or not it has a
            // URL.
            if (!ensureShouldNavigate)
            {
                linkElement.Click();
                return;
            }

            if (ShouldNavigate)
            {
                linkElement.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot navigate -- NavigateURL is not set!");
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Assigns an element to this instance.
        /// </summary>
        /// <param name="e">The element to assign</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            If.True(this.ValidateControl(), delegate
           {
               itemsList = null;               
               try
               {
                   // The link element here is a span, not the anchor used by the base class.
                   linkElement = this.Find.ByAttributes("class=~rmLink").As<HtmlSpan>();
               }
               catch (Exception)
               {
                   //probably the element is not a link
               }
           });
        }

        #endregion

        protected virtual void InitializeMenuItemLocator()
        {
            var expressionList = new HtmlFindExpression("class=~rmItem"
                                                         , "tagname=li");
            this.expressionList = expressionList;
        }
    }
}
