/*
 * Wraps a single ribbon tab list item. The tab is located by class rrbTab or, when an assigned
 * element does not match that, by class rrbItem. AssignElement picks the expression, then stores
 * the ribbon ID and the tab's label link. ClientSideLocator addresses the client tab by ribbon ID
 * and TabIndex, and Click goes through the stored link.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarTab : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private HtmlAnchor linkElement;
        private string ribbonID;
        /// <summary>
        /// Selects which locator InitializeRibbonBarTabLocator builds, 0 for rrbTab and 1 for
        /// rrbItem; it only ever changes from 0 to 1.
        /// </summary>
        private int index = 0;

        public RadRibbonBarTab(Element element)
            : base(element)
        {
            InitializeRibbonBarTabLocator();
        }

        public RadRibbonBarTab()
        {
            InitializeRibbonBarTabLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        public override string ClientSideLocator
        {
            get 
            {
                return string.Format("$find('{0}').get_tabs().getTab('{1}')",ribbonID, this.TabIndex); 
            }
        }

        public string Text
        {
            get { return this.CallMethod<string>("get_text()"); }
        }
        
        /// <summary>
        /// Return the index of the current ribbon tab in its parent hierarchy
        /// </summary>
        public int TabIndex
        {
            get
            {
                // Tabs are listed under the nearest enclosing ul and compared by absolute tag
                // index, so the fourth tab returns 3 and a tab that is not found returns 0.
                var li = new List<RadRibbonBarTab>(this.Parent<HtmlUnorderedList>().Find.AllControls<RadRibbonBarTab>());
                for (int i = 0; i < li.Count; i++)
                {
                    if (this.BaseElement.AbsoluteTagIndex == li[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Return true if the tab is currently selected, false otherwise
        /// </summary>
        public bool IsSelected
        {
            // This checks the element's own class for rrbSelectedTab.
            get { return this.CssClass.Contains("rrbSelectedTab"); }
        }

        public int GroupCount
        {
            get { return this.CallMethod<int>("get_groups().get_count()"); }
        }

        public override void AssignElement(Element e)
        {
            // The switch to the rrbItem expression happens before base.AssignElement, so
            // LocatorExpression already describes the element when base.AssignElement and
            // ValidateControl run; once switched, this instance never goes back to rrbTab.
            if (!this.expressionList.Match(e))
            {
                this.index = 1;
                InitializeRibbonBarTabLocator();
            }

            base.AssignElement(e);

            if (ValidateControl())
            {
                RadRibbonBar control = this.Parent<RadRibbonBar>();
                this.ribbonID = control.ID;
                try
                {
                    // A missing label link is swallowed here so the tab still initializes, and
                    // linkElement then keeps its previous value.
                    this.linkElement = this.Find.ByAttributes("class=~rrbTablabel").As<HtmlAnchor>();
                }
                catch (Exception)
                {
                }
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Overriden methods
        
        public override void Click()
        {
            // Clicks the label link found in AssignElement rather than the list item itself.
            this.linkElement.Click();
        }

        #endregion // End of Overriden methods

        #region Private Methods

        private void InitializeRibbonBarTabLocator()
        {
            if (this.index == 0)
            {
                this.expressionList = new HtmlFindExpression("class=~rrbTab", "TagName=li");
            }
            else if (this.index == 1)
            {
                this.expressionList = new HtmlFindExpression("class=~rrbItem", "TagName=li");
            }
        }
        #endregion // End of Private Methods
    }
}
