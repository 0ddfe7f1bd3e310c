using System;
using System.Collections.Generic;
using System.Drawing.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html.Design.OrgChart;
namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wrapper for the organization chart widget, located by its root div and driven through the
    /// client object returned by $find with the element ID.
    /// </summary>
    [ControlGenerator(typeof(OrgChartGenerator), GeneratorLocation.End)]
    public class RadOrgChart : HtmlContainerControl
    {
        #region Protected members
        private HtmlFindExpression expressionList = null;
        private IList<RadOrgChartGroupItem> itemsList;
        private IList<RadOrgChartNode> nodesList;
        #endregion

        public RadOrgChart(Element element)
            : base(element)
        {
            InitializeOrgChartLocator();
        }

        public RadOrgChart()
            : base()
        {
            InitializeOrgChartLocator();
        }

        #region Overrides

        
        public override IFindExpression LocatorExpression
        {
            get
            {
                // Null only until a constructor runs; both constructors set it before the
                // framework can match elements.
                return expressionList;
            } //get
        }

        public override string ClientSideLocator
        {
            // Uses the ID of the assigned element, so this is valid only after AssignElement has
            // run.
            get { return string.Format("$find('{0}')", ID); }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Represents all group items that form the entire Organizational Chart
        /// </summary>
        public IList<RadOrgChartGroupItem> Items
        {
            get
            {
                // Built on first access and cached, so nodes added to the page later stay out of
                // the list until a new wrapper is made.
                if (itemsList == null)
                {
                    itemsList = new List<RadOrgChartGroupItem>(Find.AllControls<RadOrgChartGroupItem>());
                }

                return itemsList;
            }
        }

        /// <summary>
        /// Represents all nodes that form the entire Organizational Chart
        /// </summary>
        public IList<RadOrgChartNode> Nodes
        {
            get
            {
                if (nodesList == null)
                {
                    // Cached like Items; a chart re-rendered after expanding or collapsing still
                    // shows the first set of nodes.
                    nodesList = new List<RadOrgChartNode>(Find.AllControls<RadOrgChartNode>());
                }

                return nodesList;
            }
        }

        /// <summary>
        /// Represents the drill down tool bar that appears after the drill down command has been issued on a desired (container) node
        /// </summary>
        public RadOrgChartToolBar DrillDownToolBar
        {
            get
            {
                // The toolbar is searched from the parent of the enclosing form rather than from
                // the chart, so a form must enclose the chart and the toolbar must sit beside the
                // form.
                return Parent<HtmlForm>().BaseElement.Parent.As<HtmlContainerControl>()
                    .Find.ByAttributes("class=~rocToolbar").As<HtmlDiv>().BaseElement
                    .As<RadOrgChartToolBar>();
            }
        }

        /// <summary>
        /// Gets a value indicating whether a node has been drilled down. 
        /// </summary>
        public bool DrillDownActive
        {
            get
            {
                // when a drill down command is issued on a desired (container) node in the org chart
                // the drill down toolbar that appears above the org chart has a display="block" style applied 
                // to itself

                return (DrillDownToolBar.Styles.Get("DISPLAY"))=="block";
            }
        }

        public override void AssignElement(Element e)
        {            
            base.AssignElement(e);            
            ValidateControl();          
        }

        /// <summary>
        /// Simulates a drill down event (by using the client-side API)
        /// </summary>
        /// <param name="hierarchicalIndex">Hierarchical index of the node on which the drill down event is to be simulated</param>
        public void DrillDownOnNode(string hierarchicalIndex)
        {
            // The index is put into the script between single quotes, so an index that contains a
            // quote breaks the script.
            this.CallMethod<string>(string.Format("drillDownOnNode('{0}')", hierarchicalIndex));
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Private members
        private void InitializeOrgChartLocator()
        {
            // Matches a div whose class contains the doubled "RadOrgChart RadOrgChart" text, which
            // keeps inner elements with the single class name from matching.
            expressionList = new HtmlFindExpression(new string[]{"class=~RadOrgChart RadOrgChart",    "TagName=div" });
                 
        }
        #endregion
    }

    /// <summary>
    /// One group item in the chart; its client object is taken from the chart by passing this
    /// item's DOM element.
    /// </summary>
    [Serializable]
    public class RadOrgChartGroupItem : HtmlContainerControl
    {
        HtmlFindExpression expressionList = null;
        HtmlDiv textElement = null;
        int index = 0;
        string clientID;

        public RadOrgChartGroupItem()
            : base()
        {
            InitializeGroupLocator();
        }

        public RadOrgChartGroupItem(Element element)
            : base(element)
        {
            InitializeGroupLocator();
        }

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; } //get
        }

        public override string ClientSideLocator
        {
            // the client API provides the _extractGroupItemFromDomElement method 
            // to obtain a client-side representation of the group item 
            get { return string.Format("$find('{0}')._extractGroupItemFromDomElement({1})",Parent<RadOrgChart>().ID,GetElementByTagNameClientSideLocator); }
        }
        #endregion

        #region Public members

        /// <summary>
        /// Gets the value (i.e., the HTML of the visible part) of the group item as a string
        /// </summary>
        public string Text
        {
            get
            {
                // Set only when AssignElement validates the control; before that, or after a
                // failed check, this read meets a null element.
                return textElement.TextContent;
            }
        }

        public string Index
        {
            get
            {
                // Reads the index from the client object, so every read runs a script in the
                // browser.
                return this.CallMethod<string>("get_index()");                
            }
        }        
                
        /// <summary>
        /// Mouses over the assigned group item (to extract the context menu of the parent node)
        /// </summary>
        public void MouseOverGroupItem()
        {
            MouseHover();
        }
        #endregion

        public override void AssignElement(Element e)
        {
            // first we need to change the group item find expression if the organizational chart is new
            if (!expressionList.Match(e))
            {                
                index = 1;
                InitializeGroupLocator();                
            }                         

            base.AssignElement(e);
           
            // when the result is validated, we search for nested elements inside
            if (ValidateControl())
            {
                textElement = Find.ByAttributes<HtmlDiv>("class=rocItemText");
            }
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Private members

        private void InitializeGroupLocator()
        {
            // Index 0 requires a direct rocItemContent child div; index 1 requires a direct
            // rocItemText child div instead; no other value changes the locator.
            if (index == 0)
            {                
                HtmlFindExpression rootExp = new HtmlFindExpression(new string[] { "class=~rocItem", "TagName=div" });
                HtmlFindExpression childExp = new HtmlFindExpression(new string[] { "class=~rocItemContent", "tagname=div" });
                // Depth 1 limits the match to a direct child, so items whose content sits deeper
                // do not match.
                rootExp.AddHierarchyConstraint(new HierarchyConstraint(childExp, 1));
                expressionList = rootExp;
                return;
            }

            if (index == 1)
            {                
                HtmlFindExpression rootExp = new HtmlFindExpression(new string[] { "class=~rocItem", "TagName=div" });                                
                HtmlFindExpression childExp = new HtmlFindExpression(new string[] { "class=~rocItemText", "tagname=div" });
                rootExp.AddHierarchyConstraint(new HierarchyConstraint(childExp, 1));
                expressionList = rootExp;
                return;                
            }           
        }
        #endregion
    }

    /// <summary>
    /// One chart node, an li with the rocNode class, whose first child is taken as its group div.
    /// </summary>
    [Serializable]
    public class RadOrgChartNode : HtmlContainerControl
    {
        #region Protected members

        HtmlFindExpression expressionList = null;
        string clientID;
        HtmlAnchor expandArrow;
        HtmlAnchor collapseArrow;
        HtmlAnchor groupExpandArrow;
        HtmlAnchor groupCollapseArrow;
        HtmlDiv group;
        #endregion

        public RadOrgChartNode()
            : base()
        {
            InitializeNodeLocator();
        }

        public RadOrgChartNode(Element element)
            : base(element)
        {
            InitializeNodeLocator();
        }

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; } //get
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')._extractNodeFromDomElement({1})", Parent<RadOrgChart>().ID,GetElementByTagNameClientSideLocator); }
        }
        #endregion

        #region Public members
        public string HierarchicalIndex
        {
            get
            {
                // The client index is a string of segments joined by colons, which NodeLevel
                // counts.
                return this.CallMethod<string>("_getHierarchicalIndex()");
            }
        }

        public int NodeLevel
        {
            get
            {
                string hierarchicalIndex = HierarchicalIndex;
                string colon = ":";
                // The number of segments is the level; for example "0:2:1" splits into 3 parts and
                // gives 3, so the root is level 1 and not 0.
                return this.CallMethod<int>(string.Format("_getHierarchicalIndex('{0}')" + ".split('{1}')" + ".length",hierarchicalIndex,colon));
            }
        }

        public bool Expanded
        {
            get
            {
                return CssClass.Contains("rocExpandedNode");
            }
        }

        public bool Collapsed
        {
            get
            {               
                return CssClass.Contains("rocCollapsedNode");
            }
        }

        public bool GroupExpanded
        {
            get
            {
                // The search text starts with a space, so a class attribute where rocExpandedGroup
                // comes first reads as not expanded.
                return group.CssClass.Contains(" rocExpandedGroup");
            }
        }

        public bool GroupCollapsed
        {
            get
            {
                return group.CssClass.Contains("rocCollapsedGroup");
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // when the result is validated, we search for nested elements inside
            if (ValidateControl())
            {
                // Takes the first child node as the group without checking it, so a node with no
                // children fails here during assignment.
                group = ChildNodes[0].As<HtmlDiv>();               
            }
        }

        public void Expand()
        {
            // Each click method looks up its arrow again on every call, so an arrow missing from
            // the current state fails at the click.
            expandArrow = Find.ByAttributes("class=~rocExpandArrow").As<HtmlAnchor>();
            expandArrow.Click();
        }

        public void GroupCollapse()
        {
            groupCollapseArrow = Find.ByAttributes("class=~rocCollapseGroupArrow").As<HtmlAnchor>();
            groupCollapseArrow.Click();
        }

        public void GroupExpand()
        {
            groupExpandArrow = Find.ByAttributes("class=~rocExpandGroupArrow").As<HtmlAnchor>();
            groupExpandArrow.Click();
        }

        public void Collapse()
        {           
            collapseArrow = Find.ByAttributes("class=~rocCollapseArrow").As<HtmlAnchor>();
            collapseArrow.Click();
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Private members

        private void InitializeNodeLocator()
        {
            expressionList = new HtmlFindExpression(new string[] { "class=~rocNode", "TagName=li" });            
        }
        #endregion
    }

}
