/*
 * Wraps one node of a Kendo tree view. AssignElement binds the li and, once ValidateControl
 * passes, caches its k-in text span and its enclosing KendoTreeView; the name, selection, disabled
 * state and Select all read that span. The state getters call Refresh first so they report the
 * page as it is now. Expand and Collapse click whichever expand or collapse icon span the node
 * currently holds. CreateLocator is static, so the same match rules are available without an
 * instance.
 */
using System;
using System.Web;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Linq;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoTreeNode : KendoUIControlBase
    {
        KendoTreeView parentTreeView;
        HtmlSpan linkElement;

        /// <summary>
        /// Matches an li whose class contains k-item, with role=treeitem and the telerik-blazor
        /// class excluded, constrained at offset -1 to a ul with class k-group that is not a
        /// k-panel.
        /// </summary>
        public static HtmlFindExpression CreateLocator()
        {
            HtmlFindExpression exp = new HtmlFindExpression(
                    "class=~k-item",
                    "role=treeitem",
                    "tagname=li",
                    "class=!telerik-blazor");

            HierarchyConstraint hc = new HierarchyConstraint(
                new HtmlFindExpression("class=~k-group", "tagname=ul", "class=!k-panel"), new int[] { -1 });
            exp.AddHierarchyConstraint(hc);

            return exp;
        }

        public KendoTreeNode()
            : base()
        {

        }

        public KendoTreeNode(Element element)
            : base(element)
        {

        }

        public KendoTreeView ParentTree
        {
            get
            {
                return parentTreeView;
            }
        }

        /// <summary>
        /// Gets the Text value of the Node.
        /// </summary>
        public string NodeName
        {
            get
            {
                return linkElement.InnerText.Trim();
            }
        }

        /// <summary>
        /// Gets the count of the children nodes of this node.
        /// </summary>
        public int ChildNodesCount
        {
            get
            {
                // Takes the first descendant whose class contains k-group; a node without one
                // yields 0. For example, a group ul with three li children gives 3.
                Element e = this.Find.ByAttributes("class=~k-group");

                if (e == null)
                {
                    return 0;
                }

                return e.As<HtmlUnorderedList>().ChildNodes.Count;
            }
        }

        /// <summary>
        /// Gets whether the Node is Selected or not
        /// </summary>
        public bool Selected
        {
            get
            {
                // Refresh is called before reading so the check is made against the page's current
                // state.
                Refresh();

                // Below R1_2012 the text span's class is searched for k-selected, otherwise for
                // k-state-selected; both are substring tests.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2012)
                {
                    return linkElement.CssClass.Contains("k-selected");
                }
                else
                {
                    return linkElement.CssClass.Contains("k-state-selected");
                }
            }
        }

        /// <summary>
        /// Gets whether the Node is Disabled or not
        /// </summary>
        public bool Disabled
        {
            get
            {
                Refresh();

                // This uses the same version split as Selected: k-disabled below R1_2012 and
                // k-state-disabled from then on.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R1_2012)
                {
                    return linkElement.CssClass.Contains("k-disabled");
                }
                else
                {
                    return linkElement.CssClass.Contains("k-state-disabled");
                }
            }
        }

        /// <summary>
        /// Gets whether the Node is Expanded or not
        /// </summary>
        public bool Expanded
        {
            get
            {
                Refresh();

                // True only when a data-expanded attribute exists with the value exactly "true";
                // an absent attribute or any other value gives false.
                return Attributes.Any(attr => attr.Name == "data-expanded" && attr.Value == "true");
            }
        }

        /// <summary>
        /// Gets whether the Node is a root Node or not
        /// </summary>
        public bool IsRoot
        {
            get
            {
                Refresh();
                // True when either icon lookup finds a span, so a node with no expand or collapse
                // icon reads as false.
                return GetExpandSpanElement() != null || GetCollapseSpanElement() != null;
            }
        }

        /// <summary>
        /// Gets the index of the current Node
        /// </summary>
        public int NodeIndex
        {
            get
            {
                return this.BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Expands this Node
        /// </summary>
        public void Expand()
        {
            Refresh();
            GetExpandSpanElement().As<HtmlSpan>().Click();
        }

        /// <summary>
        /// Collapses this Node
        /// </summary>
        public void Collapse()
        {
            Refresh();
            GetCollapseSpanElement().As<HtmlSpan>().Click();
        }

        /// <summary>
        /// Selects this Node
        /// </summary>
        public void Select()
        {
            // Only the text span is refreshed before clicking it, not the whole node.
            linkElement.Refresh();
            this.linkElement.Click();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // The span whose class contains k-in carries the node text and the selection
                // classes read by the properties above.
                linkElement = Find.ByAttributes("class=~k-in").As<HtmlSpan>();
                parentTreeView = this.Parent<KendoTreeView>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = CreateLocator();
        }

        private Element GetExpandSpanElement()
        {
            // Falls back through ?? to the second class set only when the first search returns
            // null.
            return Find.ByAttributes("tagname=span", "class=~k-icon k-plus") ?? Find.ByAttributes("tagname=span", "class=~k-icon k-i-expand");
        }

        private Element GetCollapseSpanElement()
        {
            return Find.ByExpression("tagname=span", "class=~k-icon k-minus") ?? Find.ByAttributes("tagname=span", "class=~k-icon k-i-collapse");
        }
    }
}
