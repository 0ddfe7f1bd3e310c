/*
 * Wraps the browser-side RadRibbonBar so tests can read and drive it. The control is found as a
 * div whose class contains RadRibbonBar, and its client object is reached through $find with the
 * element ID. Most properties read state by passing a client member path to CallMethod, while the
 * lists of tabs, contextual groups and menus are found by searching the DOM. AssignElement must
 * run before QATButtonClick, because it caches the quick access toolbar button that the click
 * uses.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBar : HtmlDiv
    {
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Set only by AssignElement, and only when the control validates and a quick access
        /// toolbar exists; QATButtonClick depends on it.
        /// </summary>
        private HtmlAnchor qatButton;

        #region Public Methods
        public RadRibbonBar(Element element) : base(element)
        {
            InitializeRibbonBarLocator();
        }

        public RadRibbonBar()
        {
            InitializeRibbonBarLocator();
        }
 
        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", this.ID); }
        }

        public int TabsCount
        {
            get { return this.CallMethod<int>("get_tabs().get_count()"); }
        }

        public int QATButtonCount
        {
            get
            {
                // Guarded by QATEnabled so the item count is never read from an absent toolbar; a
                // ribbon without one reports 0.
                if (QATEnabled)
                {
                    return this.CallMethod<int>("get_quickAccessToolbar().get_items().length");
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool QATEnabled
        {
            get { return this.CallMethod<object>("get_quickAccessToolbar()") != null; }
        }

        public bool QATMenuOpened
        {
            get
            {
                if (QATEnabled)
                {
                    // Open means the element whose class contains rrbSlide does not have a DISPLAY
                    // style of none.
                    return this.Find.ByAttributes("class=~rrbSlide").As<HtmlDiv>().Styles.Get("DISPLAY") != "none";
                }
                else return false;
            }
        }
        
        public RadRibbonBarApplicationTab ApplicationMenuTab
        {
            get
            {
                return this.Find.ByAttributes("class=~rrbApplicationTab").As<HtmlListItem>().BaseElement.As<RadRibbonBarApplicationTab>();
            }
        }

        public RibbonBarApplicationMenu ApplicationMenu
        {
            // The menu is searched from the parent of the enclosing form rather than under the
            // ribbon, so it is found even when it is rendered outside the ribbon's div.
            get { return this.Parent<HtmlForm>().BaseElement.Parent.As<HtmlContainerControl>().Find.ByAttributes("class=~rrbMenu rrbApplicationMenu").As<HtmlDiv>().BaseElement.As<RibbonBarApplicationMenu>(); }
        }

        public IList<RadRibbonBarTab> AllRibbonBarTabs
        {
            // Each read searches the DOM again and returns a new list.
            get { return new List<RadRibbonBarTab>(this.Find.AllControls<RadRibbonBarTab>()); }
        }

        public IList<RadRibbonBarContextualTabGroup> AllContextualTabGroups
        {
            get { return new List<RadRibbonBarContextualTabGroup>(this.Find.AllControls<RadRibbonBarContextualTabGroup>());  }
        }

        public IList<RadRibbonBarContextualTabGroup> ActiveContextualTabGroups
        {
            // Same search as AllContextualTabGroups, keeping only the groups whose IsActive is
            // true.
            get { return new List<RadRibbonBarContextualTabGroup>(this.Find.AllControls<RadRibbonBarContextualTabGroup>().Where( group => group.IsActive)); }
        }

        public bool ContextualTabsEnabled
        {
            get { return this.CallMethod<int>("get_contextualTabGroups().length") > 0; }
        }

        public bool Minimized
        {
            get { return this.CallMethod<bool>("get_minimized()"); }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The button lookup runs only after the element validates and the client reports a
            // toolbar; otherwise the field keeps its previous value.
            if (this.ValidateControl() && this.QATEnabled)
            {
                Element qatButton = this.Find.ByAttributes("class=~rrbQatButton");
                if (qatButton != null)
                {
                    this.qatButton = qatButton.As<HtmlAnchor>();
                }
                else
                {
                    this.qatButton = null;
                }
            }
        }

        public void QATButtonClick()
        {
            if(this.qatButton == null)
            {
                // Thrown when AssignElement found no toolbar button or was never called.
                throw new Exception("Quick access toolbar has not been located!");
            }

            this.qatButton.Click();
        }

        public void Minimize()
        {
            this.CallMethod("minimize()");
        }

        public void Maximize()
        {
            this.CallMethod("maximize()");
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion // End of Public Methods

        #region Private Methods

        private void InitializeRibbonBarLocator()
        {
            // Both constructors set this, so LocatorExpression is not null after construction.
            this.expressionList = new HtmlFindExpression("class=~RadRibbonBar", "TagName=div");
        }

        #endregion // End of Private Methods
    }
}
