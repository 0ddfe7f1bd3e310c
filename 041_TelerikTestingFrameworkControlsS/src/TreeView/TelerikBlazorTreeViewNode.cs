/*
 * Wraps one tree view item. On assignment it uses version-specific lookups to capture the text
 * span, the expand arrow and the animation container that holds child items. Children, expanded
 * state and leaf status all derive from that container, so a node without one has no children,
 * reads as collapsed and is a leaf. Expand and Collapse click the arrow and then poll until the
 * state matches or five seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TreeView
{
    public class TelerikBlazorTreeViewNode : TelerikBlazorContainerControlBase
    {
        private TelerikBlazorTreeView parentTreeView;
        private HtmlSpan innerElement;
        /// <summary>
        /// Null for nodes without an arrow; IsExpandable is only a null check on it.
        /// </summary>
        private HtmlControl arrowElement;
        private HtmlControl animationContainerElement;

        public TelerikBlazorTreeViewNode()
        {
        }

        public TelerikBlazorTreeViewNode(Element element) : base(element)
        {
        }

        /// <summary>
        /// Item element constrained to a tree view element with offset int.MinValue, unlike the -2
        /// used by RootNodes. Serves as this control's locator and as the query behind AllNodes.
        /// </summary>
        internal static HtmlFindExpression GenerateFindExpression()
        {
            var treeViewLevel1HierarchyExpression = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorTreeViewConstants.FindExpression), new int[] { int.MinValue });
            var nodeExpresion = new HtmlFindExpression(TelerikBlazorTreeViewConstants.NodeFindExpression);
            nodeExpresion.Constraints.Add(treeViewLevel1HierarchyExpression);
            return nodeExpresion;
        }

        /// <summary>
        /// Checks every 500 ms, and each check refreshes and re-reads the children. Returns
        /// silently on timeout, so Expand and Collapse never report failure.
        /// </summary>
        private void WaitForExpanded(bool expandedValue, int timeout = 5000)
        {
            var stopWatch = Stopwatch.StartNew();
            while (Expanded != expandedValue && stopWatch.ElapsedMilliseconds < timeout)
            {
                Thread.Sleep(500);
            }

            stopWatch.Stop();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = GenerateFindExpression();
        }

        public override void AssignElement(Element e)
        {
            // Cleared before base assignment so that re-assigning the wrapper cannot keep the
            // previous element's arrow or container when the new element lacks them.
            arrowElement = default(HtmlControl);
            animationContainerElement = default(HtmlControl);

            base.AssignElement(e);
            if (ValidateControl()) {
                parentTreeView = Parent<TelerikBlazorTreeView>();
                // Versions before R32021 use the R32021 markup. Note that the branches take the
                // unprefixed names for older versions.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    innerElement = Find.ByExpression(TelerikBlazorTreeViewConstants.LinkElementFindExpression)?.As<HtmlSpan>();

                    // The toggle wrapper's first child is taken as the arrow; with no wrapper the
                    // arrow stays null and the node is not expandable.
                    var arrowWrapperElement = Find.ByExpression(TelerikBlazorTreeViewConstants.CssToggleFindExpression);
                    arrowElement = arrowWrapperElement?.Children?.FirstOrDefault()?.As<HtmlControl>();

                    var lastChildElement = BaseElement.Children?.LastOrDefault();

                    // if the root tree view node only has 1 element child, that's the leaf element. No container will be in Children.
                    if (lastChildElement != null && lastChildElement.CssClassAttributeValue.Contains(TelerikBlazorTreeViewConstants.AnimationContainerClass))
                    {
                        animationContainerElement = lastChildElement.As<HtmlControl>();
                    }
                }
                else
                {
                    innerElement = Find.ByExpression(TelerikBlazorTreeViewConstants.R32021LinkElementFindExpression).As<HtmlSpan>();

                    // Here the arrow is found from the text span: the first child of the span's
                    // parent, kept only if its class contains k-icon.
                    var linkWrapperElement = innerElement.BaseElement.Parent;
                    var arrowWrapperElement = linkWrapperElement?.Children.FirstOrDefault();

                    if (arrowWrapperElement != null && arrowWrapperElement.CssClassAttributeValue.Contains(TelerikBlazorTreeViewConstants.ExpandableNodeClass))
                    {
                        arrowElement = arrowWrapperElement.As<HtmlControl>();
                    }

                    var lastChildElement = BaseElement.Children?.LastOrDefault();

                    
                    if (lastChildElement.CssClassAttributeValue.Contains(TelerikBlazorTreeViewConstants.AnimationContainerClass))
                    {
                        animationContainerElement = lastChildElement.As<HtmlControl>();
                    }
                }
            }
        }

        public TelerikBlazorTreeView ParentTree
        {
            get
            {
                return parentTreeView;
            }
        }

        public HtmlSpan InnerElement
        {
            get
            {
                return innerElement;
            }
        }

        public string NodeName
        {
            get
            {
                Refresh();
                return innerElement.InnerText.Trim();
            }
        }

        public int NodeIndex
        {
            get
            {
                Refresh();
                return BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// True only when at least one child node is currently found, so an expanded item whose
        /// group is empty or not yet rendered reads as collapsed.
        /// </summary>
        public bool Expanded
        {
            get
            {
                Refresh();
                return Nodes.Length > 0;
            }
        }

        public bool IsExpandable
        {
            get
            {
                return arrowElement != null;
            }
        }

        /// <summary>
        /// Does nothing when the node is already expanded or has no arrow; otherwise it clicks once
        /// and waits for children to appear.
        /// </summary>
        public void Expand()
        {
            if (!Expanded && IsExpandable)
            {
                arrowElement.Click();
                WaitForExpanded(expandedValue: true);
            }
        }

        /// <summary>
        /// Clicks only when children are present and an arrow exists, then waits until none are
        /// found.
        /// </summary>
        public void Collapse()
        {
            if (Expanded && IsExpandable)
            {
                arrowElement.Click();
                WaitForExpanded(expandedValue: false);
            }
        }

        public TelerikBlazorTreeViewNode[] Nodes
        {
            get
            {
                Refresh();
                var nodes = new List<TelerikBlazorTreeViewNode>();
                if (animationContainerElement == null)
                {
                    // if no container, don't have any children nodes.
                    return nodes.ToArray();
                }

                Element contentElement;
                // The group class depends on the version: k-treeview-group below R32021, k-content
                // otherwise.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    contentElement = animationContainerElement.Find.ByExpression(TelerikBlazorTreeViewConstants.ContentFindExpression);
                }
                else
                {
                    contentElement = animationContainerElement.Find.ByExpression(TelerikBlazorTreeViewConstants.R32021ContentFindExpression);
                }
                if (contentElement == null)
                {
                    // if no container, don't have any children nodes.
                    return nodes.ToArray();
                }

                // Children that fail conversion are skipped silently, so the array holds only
                // those that convert.
                foreach (var item in contentElement.ChildNodes)
                {
                    try
                    {
                        nodes.Add(item.As<TelerikBlazorTreeViewNode>());
                    }
                    catch
                    {

                    }
                }

                return nodes.ToArray();
            }
        }

        public TelerikBlazorTreeViewNode[] AllNodes
        {
            get
            {
                Refresh();
                var nodeExpression = GenerateFindExpression();
                // Every node match within this item, so all descendants rather than only direct
                // children.
                return Find.AllByExpression(nodeExpression).Select(e => e.As<TelerikBlazorTreeViewNode>()).ToArray();
            }
        }

        public bool Selected
        {
            get
            {
                Refresh();
                // Substring check on the text span's class: k-selected below R32021,
                // k-state-selected otherwise.
                if (TelerikComponentsVersion < TelerikComponentsVersion.R32021)
                {
                    return innerElement.CssClass.Contains(TelerikBlazorTreeViewConstants.CssSelectedNode);
                }
                else
                {
                    return innerElement.CssClass.Contains(TelerikBlazorTreeViewConstants.R32021CssSelectedNode);
                }
            }
        }

        public bool IsLeaf
        {
            get
            {
                // Derived from Nodes, not from IsExpandable, so a node counts as a leaf whenever
                // no child item is found, even if it has an arrow.
                return Nodes.Length == 0;
            }
        }
    }
}
