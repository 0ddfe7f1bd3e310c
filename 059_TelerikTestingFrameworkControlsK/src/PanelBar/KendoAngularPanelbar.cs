using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.PanelBar
{
    #region Control Class

    /// <summary>
    /// Wraps a kendo-panelbar and exposes its items as KendoAngularPanelBarItem wrappers.
    /// </summary>
    public class KendoAngularPanelBar : KendoAngularContainerControlBase
    {
        IList<KendoAngularPanelBarItem> panels;

        public KendoAngularPanelBar()
            : base()
        {
        }

        public KendoAngularPanelBar(Element element)
            : base(element)      
        {
        }

        /// <summary>
        /// Gets all top-level PanelBarItems that are currently visible.
        /// </summary>
        public IList<KendoAngularPanelBarItem> AllVisiblePanels
        {
            get
            {
                // Found again on every read, so items that appear or disappear after an expand or
                // collapse are seen.
                panels = new List<KendoAngularPanelBarItem>(Find.AllControls<KendoAngularPanelBarItem>());

                return panels;
            }
        }

        /// <summary>
        /// Gets the number of  all top-level PanelBarItems that are currently visible.
        /// </summary>
        public int AllVisiblePanelsCount
        {
            get
            {
                return AllVisiblePanels.Count;
            }
        }

        /// <summary>
        /// Gets the number of disabled top-level PanelBarItems that are currently visible.
        /// </summary>
        public int DisabledVisiblePanelsCount
        {
            get
            {
                return AllVisiblePanels.Count(x => x.IsDisabled);
            }
        }

        /// <summary>
        /// Gets a list of top-level PanelBarItems filtered by the specified predicate.
        /// </summary>
        /// <param name="predicate">Filter function to be applied.</param>
        /// <returns>A list of KendoAngularPanelBarItem elements.</returns>
        public IList<KendoAngularPanelBarItem> FindItems(Predicate<KendoAngularPanelBarItem> predicate)
        {
            // Searches the live DOM on every call, as AllVisiblePanels does.
            return new List<KendoAngularPanelBarItem>(Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Gets the first KendoAngularPanelBarItem that matches the specified predicate
        /// </summary>
        /// <param name="predicate">predicate to use for the matching</param>
        public KendoAngularPanelBarItem FindItem(Predicate<KendoAngularPanelBarItem> predicate)
        {
            // Returns the first match in document order.
            return Find.ByCustom(predicate);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("tagname=kendo-panelbar");
        }
    }

    #endregion
}
