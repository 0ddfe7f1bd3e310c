using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Light render-mode panel bar item with its own typed Items; the base members stay reachable
    /// through a base reference.
    /// </summary>
    public class RadLightPanelBarItem : BasePanelBarItem
    {
        /// <summary>
        /// Separate from the base list and never reset in AssignElement, so it is cached for the
        /// life of the wrapper.
        /// </summary>
        private IList<RadLightPanelBarItem> itemsList;

        public RadLightPanelBarItem()
        {
            InitializeLightPanelBarItemLocator();
        }

        public RadLightPanelBarItem(Element element) : base(element)
        {
            InitializeLightPanelBarItemLocator();
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance has children.
        /// </summary>
        public new bool HasChildren
        {
            get
            {
                // Building Items throws if the search finds nothing, because RemoveAt(0) needs the
                // item itself to be found.
                if (Items.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the items of the item.
        /// </summary>
        public new IList<RadLightPanelBarItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    itemsList = new List<RadLightPanelBarItem>(Find.AllControls<RadLightPanelBarItem>());
                    // The first match is this item itself, so it is removed.
                    itemsList.RemoveAt(0); //Since the initial element is the menu Item
                }

                return itemsList;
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
            // The empty delegate only triggers validation; all setup comes from the base
            // AssignElement.
            If.True(this.ValidateControl(), delegate { });
        }

        #endregion

        private void InitializeLightPanelBarItemLocator()
        {
            InitializeBasePanelBarItemLocator();
        }
    }
}
