/*
 * Wraps one node of a tree view in the browser and drives it through the tree view's client-side
 * script object. Both constructors set the locator to li elements with the rtLI class.
 * AssignElement then records the owning tree view's ID, which ClientSideLocator uses, and the
 * node's rtChk checkbox, which decides Checkable. Most properties and methods send get_, set_ and
 * action calls through CallMethod. The search methods refresh the tree view's nodes before
 * searching from this node.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System.Collections.Generic;
using System;

namespace Telerik.Web.UI.Translators.RadTreeView
{    
    public class RadTreeNodeHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Built by InitializeTreeNodeLocator in both constructors and returned by Locator.
        /// </summary>
        FindParam slocator;
        /// <summary>
        /// Set in AssignElement only when ValidateControl succeeds; ClientSideLocator embeds it in
        /// its script.
        /// </summary>
        String treeViewId;
        /// <summary>
        /// Stays null when no rtChk checkbox is found or when the element fails ValidateControl;
        /// Checkable depends on it.
        /// </summary>
        HtmlInputCheckBox checkBox;
        

        public RadTreeNodeHtmlControl() : base()
        {
            InitializeTreeNodeLocator();
        }

        public RadTreeNodeHtmlControl(Element element) : base(element)
        {
            InitializeTreeNodeLocator();
        }

        #region Overriden Properties

        public override String ClientSideLocator
        {
            get {
                // Builds a script that finds the tree view object by ID and asks it for the item
                // that owns the DOM element at this element's index among all elements of its tag
                // name. For tree "Tree1" and index 7, the script ends with
                // document.getElementsByTagName(TagName)[7].
                return string.Format("$find('{0}')._extractItemFromDomElement(document.getElementsByTagName('{1}')[{2}])",
                    treeViewId, TagName, BaseElement.TagNameIndex);
            }
        }

        public override FindParam Locator
        {
            get { return slocator; }
        }

        #endregion

        #region Client-side Properties

        public bool Expanded
        {
            get { return CallMethod<bool>("get_expanded()"); }
            // The bool is written as a script boolean literal, as in the other bool setters here.
            set { CallMethod<bool>(String.Format("set_expanded({0})", value ? "true" : "false")); }
        }

        public bool Selected
        {
            get { return CallMethod<bool>("get_selected()"); }
            set { CallMethod<bool>(String.Format("set_selected({0})", value ? "true" : "false")); }
        }

        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            set { CallMethod<bool>(String.Format("set_enabled({0})", value ? "true" : "false")); }
        }

        public bool Checked
        {
            get { return CallMethod<bool>("get_checked()"); }
            set { CallMethod<bool>(String.Format("set_checked({0})", value ? "true" : "false")); }
        }

        public String Text
        {
            get { return CallMethod<string>("get_text()"); }
        }

        public String NodeValue
        {
            get { return CallMethod<string>("get_value()"); }
        }

        public String Category
        {
            get { return CallMethod<string>("get_category()"); }
            // The value is placed inside single quotes as a script string literal, as in the
            // Target, ToolTip and ContextMenuId setters.
            set { CallMethod<string>(String.Format("set_category('{0}')",value)); }
        }

        public IList<RadTreeNodeHtmlControl> Nodes
        {
            get 
            {
                // Collects every tree node control found from this element and drops the first
                // one. An empty result makes RemoveAt(0) throw ArgumentOutOfRangeException.
                List<RadTreeNodeHtmlControl> treeNodes = new List<RadTreeNodeHtmlControl>(Find.AllControls<RadTreeNodeHtmlControl>());
                treeNodes.RemoveAt(0);

                return treeNodes; 
            }
        }

        public bool HasChildren
        {
            get
            {
                // True when Nodes still holds any node after its first entry is dropped.
                return (Nodes.Count > 0) ? true : false;
            }
        }

        public RadTreeNodeHtmlControl ParentNode
        {
            get
            {
                // Root nodes, at level 0, get null. Deeper nodes return the nearest
                // RadTreeNodeHtmlControl ancestor.
                if (Level == 0)
                {
                    return null;
                }

                return Parent<RadTreeNodeHtmlControl>();                
            }
        }

        public bool HasContextMenu
        {
            get 
            {
                String contextMenuID = CallMethod<string>("get_contextMenu().get_id()",null);

                // A null or empty menu ID counts as having no context menu.
                return String.IsNullOrEmpty(contextMenuID) ? false : true;
            }
        }

        public bool ContextMenuShown
        {
            get 
            {
                // Checked first, so _shown is read only when a context menu is attached.
                if (!HasContextMenu)
                {
                    return false;
                }

                return CallMethod<bool>("get_contextMenu()._shown"); 
            }
        }

        public String Target
        {
            get { return CallMethod<string>("get_target()"); }
            set { CallMethod<string>(String.Format("set_target('{0}')", value)); }
        }

        public String ToolTip
        {
            get { return CallMethod<string>("get_toolTip()"); }
            set { CallMethod<string>(String.Format("set_toolTip('{0}')", value)); }
        }

        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        public String ContextMenuId
        {
            get { return CallMethod<string>("get_contextMenuID()"); }
            set { CallMethod<string>(String.Format("set_contextMenuID('{0}')", value)); }
        }

        public bool PostBack
        {
            get { return CallMethod<bool>("get_postBack()"); }
            set { CallMethod<bool>(String.Format("set_postBack({0})", value ? "true" : "false")); }
        }

        public bool Visible
        {
            get { return IsVisible(); }
        }

        public bool Checkable
        {
            get
            {
                return (checkBox != null);
            }
        }

        #endregion

        #region Overriden Methods

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Both lookups run only when the element passes ValidateControl. Otherwise
                // treeViewId and checkBox keep their earlier values, which are null on a new
                // instance.
                treeViewId = Parent<RadTreeViewHtmlControl>().ID;
                checkBox = Find.ByAttributes<HtmlInputCheckBox>("class=rtChk");
            }
        }
        #endregion
        
        #region Instance Public Methods

        public RadTreeNodeHtmlControl FindNodeByText(String nodeText)
        {
            return FindNode(node => node.Text == nodeText);
        }

        public RadTreeNodeHtmlControl FindNodeByValue(String nodeValue)
        {
            return FindNode(node => node.NodeValue == nodeValue);
        }

        public RadTreeNodeHtmlControl FindNode(Predicate<RadTreeNodeHtmlControl> predicate)
        {
            IList<RadTreeNodeHtmlControl> nodes = FindNodes(predicate);

            // Returns the first match in search order, or null when nothing matches.
            return nodes.Count > 0 ? nodes[0] : null;
        }

        public IList<RadTreeNodeHtmlControl> FindNodes(Predicate<RadTreeNodeHtmlControl> predicate)
        {
            // Refreshes the owning tree view's nodes before the custom search runs.
            Parent<RadTreeViewHtmlControl>().InitializeNodes();

            return new List<RadTreeNodeHtmlControl>(Find.AllByCustom<RadTreeNodeHtmlControl>(node => predicate(node)));
        }
        
        public void Expand()
        {
            // Skipped when the node is already expanded, so a repeated Expand has no further
            // effect. Collapse, Check and Uncheck guard the same way, while Toggle always sends
            // its call.
            if (!Expanded)
            {
                CallMethod("expand()");
            }
        }

        public void Collapse()
        {
            if (Expanded)
            {
                CallMethod("collapse()");
            }
        }

        public void Toggle()
        {
            CallMethod("toggle()");
        }

        public void Highlight()
        {
            CallMethod("highlight()");
        }

        public void UNHighlight()
        {
            CallMethod("unhighlight()");
        }

        public void Select()
        {
            CallMethod("select()");
        }

        public void Unselect()
        {
            CallMethod("unselect()");
        }

        public void Enable()
        {
            CallMethod("enable()");
        }

        public void Disable()
        {
            CallMethod("disable()");
        }

        public void Check()
        {
            if (!Checked)
            {
                CallMethod("check()");
            }
        }

        public void Uncheck()
        {
            if (Checked)
            {
                CallMethod("uncheck()");
            }
        }

        public void ShowContextMenu()
        {
            if (!ContextMenuShown)
            {
                // Opens the menu at the page position of the node's element, with
                // $telerik.getLocation computed separately for x and y. It does nothing when the
                // menu is already shown, or, through ContextMenuShown, when no menu is attached.
                CallMethod(String.Format(@"get_contextMenu().showAt($telerik.getLocation(document.getElementsByTagName('{0}')[{1}]).x, $telerik.getLocation(document.getElementsByTagName('{0}')[{1}]).y)", TagName, BaseElement.TagNameIndex));
            }
        }


        #endregion

        #region Normal Private Methods

        void InitializeTreeNodeLocator()
        {
            // The =~ form matches class values that contain rtLI, and the TagName setting limits
            // the search to li elements.
            slocator = new FindParam(string.Format("class=~{0}", "rtLI"));
            slocator.TagName = "li";
        }
        #endregion


    }
}
