/*
 * Represents one button group inside a ribbon tab, found as a div whose class contains
 * rrbButtonGroup with an rrbButtonGroupIn div one level down. AssignElement records the owning
 * ribbon's ID, which ClientSideLocator combines with the selected tab's sibling index and this
 * group's GroupIndex to reach the client group object. Text, Enabled, ItemCount and
 * EnabledLauncher read client members through CallMethod.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarGroup : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private string ribbonID;

        private HtmlContainerControl tabstrip;

        public RadRibbonBarGroup(Element element) : base(element)
        {
            InitializeRibbonBarGroupLocator();
        }

        public RadRibbonBarGroup()
        {
            InitializeRibbonBarGroupLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        public override string ClientSideLocator
        {
            get 
            {
                // For example, ribbon ID R, a selected tab at sibling index 2 and group index 1
                // give $find('R').get_tabs().getTab('2').get_groups().getGroup('1').
                return string.Format("$find('{0}').get_tabs().getTab('{1}').get_groups().getGroup('{2}')",
                                                ribbonID, ParentTab.BaseElement.AbsoluteSiblingTagIndex, this.GroupIndex); 
            }
        }

        public RadRibbonBarTab ParentTab
        {
            get
            {
                // Scans every tab in the ribbon and keeps the last one whose IsSelected is true;
                // when no tab is selected the result is null.
                var tabs = new List<RadRibbonBarTab>(this.Parent<RadRibbonBar>().Find.AllControls<RadRibbonBarTab>());
                RadRibbonBarTab result = null;
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].IsSelected == true)
                    { result = tabs[i]; }
                }
                return result;
            }
        }

        public string Text
        {
            get { return this.CallMethod<string>("get_text()"); }
        }
        
        public int GroupIndex
        {
            get
            {
                // Groups are listed under the nearest enclosing div and compared by absolute tag
                // index; if this is the second of three groups, the result is 1, and a miss
                // returns 0, the same as for the first group.
                var groups = new List<RadRibbonBarGroup>(this.Parent<HtmlDiv>().Find.AllControls<RadRibbonBarGroup>());
                for (int i = 0; i < groups.Count; i++)
                {
                    if(this.BaseElement.AbsoluteTagIndex == groups[i].BaseElement.AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        public bool EnabledLauncher
        {
            // A launcher counts as enabled only when its client element has a non-empty href.
            get { return !String.IsNullOrEmpty(this.CallMethod<string>("get_launcherElement().href", null)); }
        }

        public bool Enabled
        {
            get { return this.CallMethod<bool>("get_enabled()"); }
        }

        public int ItemCount
        {
            get { return this.CallMethod<int>("get_items().get_count()"); }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // ribbonID is set only for a validated element, so ClientSideLocator needs
            // AssignElement to have succeeded first.
            if (ValidateControl())
            {
                RadRibbonBar control = this.Parent<RadRibbonBar>();
                this.ribbonID = control.ID;
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Private Methods

        private void InitializeRibbonBarGroupLocator()
        {
            // Initialize Find Expression
            HtmlFindExpression list = new HtmlFindExpression("class=~rrbButtonGroup", "tagname=div");
            HtmlFindExpression chunk = new HtmlFindExpression("class=rrbButtonGroupIn", "tagname=div");

            list.AddHierarchyConstraint(new HierarchyConstraint(chunk, 1));

            this.expressionList = list;
        }
        #endregion // End of Private Methods
    }
}
