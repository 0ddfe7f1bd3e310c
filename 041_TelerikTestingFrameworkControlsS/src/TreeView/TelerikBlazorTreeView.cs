/*
 * Wraps a Telerik Blazor tree view and exposes its items as TelerikBlazorTreeViewNode wrappers,
 * either the first level or every node below the tree. Both lists are searched afresh on each
 * read, so they follow the current markup.
 */
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TreeView
{
    public class TelerikBlazorTreeView : TelerikBlazorContainerControlBase
    {
        public TelerikBlazorTreeView()
        {
        }

        public TelerikBlazorTreeView(Element element) : base(element)
        {
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorTreeViewConstants.FindExpression);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        public TelerikBlazorTreeViewNode[] RootNodes
        {
            get
            {
                // The hierarchy constraint with offset -2 limits item matches by their position
                // relative to a tree view element; GenerateFindExpression uses int.MinValue
                // instead.
                var treeViewLevel1HierarchyExpression = new HierarchyConstraint(new HtmlFindExpression(TelerikBlazorTreeViewConstants.FindExpression), new int[] { -2 });
                var nodeExpresion = new HtmlFindExpression(TelerikBlazorTreeViewConstants.NodeFindExpression);
                nodeExpresion.AddHierarchyConstraint(treeViewLevel1HierarchyExpression);
                return Find.AllByExpression(nodeExpresion).Select(e => e.As<TelerikBlazorTreeViewNode>()).ToArray();
            }
        }

        public TelerikBlazorTreeViewNode[] AllNodes
        {
            get
            {
                // Every node wrapper found under this tree, at any depth.
                return Find.AllControls<TelerikBlazorTreeViewNode>().ToArray();
            }
        }
    }
}
