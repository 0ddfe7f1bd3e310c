using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.TabStrip
{
    #region Control Class

    /// <summary>
    /// Wraps a kendo-tabstrip and exposes its tabs as KendoAngularTab wrappers.
    /// </summary>
    public class KendoAngularTabStrip : KendoAngularContainerControlBase
    {
        IList<KendoAngularTab> tabs;

        public KendoAngularTabStrip()
            : base()
        {
        }

        public KendoAngularTabStrip(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets a collection of tabs declared in the TabStrip.
        /// </summary>
        public IList<KendoAngularTab> AllTabs
        {
            get
            {
                // The list is cached on first read and never refreshed, so tabs added or removed
                // later are not reflected in counts or lookups.
                if (tabs == null)
                    tabs = Find.AllControls<KendoAngularTab>().ToList();

                return tabs;
            }
        }

        /// <summary>
        /// Gets the number of tabs declared in the TabStrip.
        /// </summary>
        public int AllTabsCount
        {
            get
            {
                return AllTabs.Count;
            }
        }

        /// <summary>
        /// Gets the number of disabled tabs declared in the TabStrip
        /// </summary>
        public int DisabledTabsCount
        {
            get
            {
                // Runs one browser script per tab, so the cost grows with the number of tabs.
                return AllTabs.Count(t => t.IsTabDisabled);
            }
        }

        /// <summary>
        /// Selects the Tab with index. If the index is invalid an exception is thrown.
        /// </summary>
        /// <param name="index"></param>
        public void SelectByIndex(int index)
        {
            // Only the upper bound is checked; a negative index passes this test and fails at the
            // list indexer with ArgumentOutOfRangeException instead of ArgumentException. For
            // example, with 3 tabs, index 3 throws here.
            if (AllTabsCount <= index)
            {
                throw new ArgumentException(string.Format("Invalid index {0}! The index is zero-based and the AngularTabStrip contains {1} tabs.", index, AllTabsCount));
            }
            // Always a DOM click, never a real mouse click, unlike KendoAngularTab.Select.
            AllTabs[index].Click();
        }

        /// <summary>
        /// Gets list of Tab items filtered by the specified predicate.
        /// </summary>
        /// <param name="predicate">Filter function to be applied.</param>
        /// <returns>A list of KendoAngularTab elements.</returns>
        public IList<KendoAngularTab> FindItems(Func<KendoAngularTab, bool> predicate)
        {
            return new List<KendoAngularTab>(AllTabs.Where(predicate));
        }

        /// <summary>
        /// Gets a KendoAngularTab that matches the specified predicate
        /// </summary>
        /// <param name="predicate">The predicate to use for the matching</param>
        /// <returns>A KendoAngularTab element that matches the specified predicate.</returns>
        public KendoAngularTab FindTab(Func<KendoAngularTab, bool> predicate)
        {
            // Returns null when no tab matches.
            return  AllTabs.FirstOrDefault(predicate);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression me = new HtmlFindExpression("tagname=kendo-tabstrip");
            matchExpression = me;
        }
    }
    #endregion
}
