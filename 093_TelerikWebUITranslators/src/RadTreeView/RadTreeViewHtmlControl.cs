/*
 * Wraps a tree view element for automation and finds its nodes. Each node query first calls
 * InitializeNodes, which runs get_allNodes() on the client object, then collects
 * RadTreeNodeHtmlControl children through Find. The selected, checked, root, text and value
 * lookups are all predicates passed to FindNodes. FindNode keeps the first result or null.
 * Enabled, UnselectAllNodes and InitializeNodes go through CallMethod as script calls, and
 * ClientSideLocator builds the $find expression from the element ID.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    public class RadTreeViewHtmlControl : HtmlContainerControl
    {
        #region Fields (1) 

        /// <summary>
        /// Set by both constructors and returned from Locator.
        /// </summary>
        private FindParam slocator;

        #endregion Fields 

        #region Constructors (2) 

        public RadTreeViewHtmlControl(Element element)
            : base(element)
        {
            InitializeTreeViewLocator();
        }

        public RadTreeViewHtmlControl() 
        {
            InitializeTreeViewLocator();
        }

        #endregion Constructors 

        #region Properties (7) 

        public override string ClientSideLocator
        {
            get
            {
                // Example: ID "Tree1" gives "$find('Tree1')".
                return string.Format("$find('{0}')", this.ID);
            }
        }

        public override FindParam Locator
        {
            get
            {
                return this.slocator;
            }
        }

        public bool Enabled
        {
            get
            {
                // Reads the enabled state by calling get_enabled() on the client object.
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                // The boolean is written as a script literal, e.g. set_enabled(true); the result
                // of CallMethod is not used.
                CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }
        
        public IList<RadTreeNodeHtmlControl> SelectedNodes
        {
            get
            {
                // Each read runs a fresh search and returns a new list, not a live view of the
                // tree.
                return FindNodes(delegate(RadTreeNodeHtmlControl node) { return node.Selected; });
            }
        }

        public IList<RadTreeNodeHtmlControl> CheckedNodes
        {
            get
            {
                return FindNodes(delegate(RadTreeNodeHtmlControl node) { return node.Checked; });
            }
        }

        public IList<RadTreeNodeHtmlControl> RootNodes
        {
            get 
            { 
                // Root nodes are the nodes whose Level is 0.
                return FindNodesByLevel(0);
            }
        }

        public IList<RadTreeNodeHtmlControl> AllNodes
        {
            get 
            {
                InitializeNodes();
                
                // Unlike FindNodes, this collects every node control with no predicate, still
                // after InitializeNodes.
                return new List<RadTreeNodeHtmlControl>( this.Find.AllControls<RadTreeNodeHtmlControl>() );
            }
        }

        #endregion Properties 

        #region Methods (9) 

        // Public Methods (8) 

        public override void AssignElement(Element e)
        {
            // The base call assigns the element first, so the validation below checks the new
            // element.
            base.AssignElement(e);
            // Make sure the mapping is right.
            this.ValidateControl();
        }

        public RadTreeNodeHtmlControl FindNodeByText(string nodeText)
        {
            // Uses string == for the match, which is exact and case-sensitive.
            return FindNode(delegate(RadTreeNodeHtmlControl node) { return node.Text == nodeText; });
        }

        public RadTreeNodeHtmlControl FindNodeByValue(string nodeValue)
        {
            return FindNode(delegate(RadTreeNodeHtmlControl node) { return node.NodeValue == nodeValue; });
        }

        public RadTreeNodeHtmlControl FindNode(Predicate<RadTreeNodeHtmlControl> predicate)
        {
            IList<RadTreeNodeHtmlControl> nodes = FindNodes(predicate);

            // Returns null, not an exception, when no node matches.
            if (nodes.Count > 0)
                return nodes[0];
            else
                return null;
        }

        public IList<RadTreeNodeHtmlControl> FindNodesByLevel(int level)
        {
            return FindNodes(delegate(RadTreeNodeHtmlControl node) { return node.Level == level; });
        }

        public IList<RadTreeNodeHtmlControl> FindNodes(Predicate<RadTreeNodeHtmlControl> predicate)
        {
            InitializeNodes();
            
            // Copies the search result into a List, so callers get a separate list they can
            // change.
            return new List<RadTreeNodeHtmlControl>(this.Find.AllByCustom<RadTreeNodeHtmlControl>(predicate));
        }

        public void UnselectAllNodes()
        {
            CallMethod("unselectAllNodes()");
        }
        
        public void InitializeNodes()
        {
            // Runs get_allNodes() on the client and ignores its result; every node query calls
            // this first.
            CallMethod("get_allNodes()");
        }

        private void InitializeTreeViewLocator()
        {
            // Matches div elements whose class contains "RadTreeView RadTreeView".
            this.slocator = new FindParam(new string[] {
                    "class=~RadTreeView RadTreeView"});
            this.slocator.TagName = "div";
        }

        #endregion Methods 
    }
}
