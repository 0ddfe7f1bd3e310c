using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TabStrip
{
    public class TelerikBlazorTabStrip : TelerikBlazorContainerControlBase
    {
        private IList<TelerikBlazorTab> tabs;

        #region API

        public TelerikBlazorTabStrip()
        {
        }

        public TelerikBlazorTabStrip(Element element) : base(element) { }

        /// <summary>
        /// Gets all the tabs inside this TelerikBlazorTabStrip. 
        /// It will only find the elements on the first DOM level below the strip's root element.
        /// </summary>
        public IList<TelerikBlazorTab> AllTabs
        {
            get
            {
                // The tab list is cached on first access and never refreshed, so tabs added or
                // removed later are not seen.
                if (tabs == null)
                {
                    this.tabs = this.Find.AllControls<TelerikBlazorTab>().ToList();
                }
                return tabs;
            }
        }

        /// <summary>
        /// Gery all the tabs inside this TelerikBlazorTabStrip. Includes only tabs on the first DOM level 
        /// right below the strip's root element.
        /// </summary>
        public int AllTabsCount
        {
            get
            {
                return AllTabs.Count;
            }
        }

        public int DisabledTabsCount
        {
            get
            {
                // Each tab's disabled state is read by a separate page script call.
                return AllTabs.Count(t => t.IsTabDisabled);
            }
        }
        
        /// <summary>
        /// Selects an any TelerikBlazorTab within this TelerikBlazorTabStrip by its index (starting from 0)
        /// </summary>
        /// <param name="index">The selected tab zero-based item index.</param>
        /// <exception cref="ArgumentException"/>Thrown when the tab index is out of range.
        public void SelectByIndex(int index)
        {
            // Only the upper bound is checked here. A negative index falls through to the list
            // indexer, which throws ArgumentOutOfRangeException rather than ArgumentException.
            if (this.AllTabsCount <= index)
            {
                throw new ArgumentException(string.Format("Invalid index {0}! The index is zero-based and the BlazorTabStrip contains {1} tabs.", index, this.AllTabsCount));
            }

            this.AllTabs[index].Select();
        }

        /// <summary>
        /// Selects an item in the TelerikBlazorTabStrip by its title(header)
        /// </summary>
        /// <param name="tabTitle">The selected tab title.</param>
        /// <exception cref="ArgumentException"/>Thrown when the tab with the provided title cannot be found.
        public void SelectByText(string tabTitle)
        {
            // Matches compare the whole InnerText exactly and case-sensitively. When titles
            // repeat, the first match is selected.
            if (!this.AllTabs.Any(tab => tab.Title == tabTitle))
            {
                throw new ArgumentException("Tab with title: '" + tabTitle + "' is not present.");
            }

            this.AllTabs.FirstOrDefault(t => t.Title == tabTitle).Select();
        }

        #endregion

        /// <summary>
        /// Calls Element.As&lt;T&gt; or CastElement&lt;T&gt;. (overridden in control type derived classed to return elements of derived type).
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorTabStripConstants.TabStripElementFindExpression);
        }
    }
}
