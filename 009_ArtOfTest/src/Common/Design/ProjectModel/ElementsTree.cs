/*
 * Keeps the project's tree of element nodes under a root that has no descriptor. Branches built
 * from element descriptors are merged into the tree so that equal nodes are shared, and each
 * descriptor is recorded as a shadow on the node it reached. Dummy-kind branches go under a
 * separate dummy node, which is created on first use at index 0 of the root and dropped when its
 * last child is removed. Removal strips a descriptor from the shadows along its branch, prunes
 * nodes left without shadows and raises ElementRemoved.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.EventArguments;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.Common.Design.ProjectModel
{
    public class ElementsTree
    {
        private ElementNode _root;
        private Project _ownerProject;

        private ElementNode _dummyElements;

        public event Action<ElementDescriptor> ElementRemoved;

        internal ElementsTree(Project ownerProject)
        {
            _root = ElementNode.CreateNodeNoDescriptor(new RootNodeData());
            _ownerProject = ownerProject;
            _root.SetProject(_ownerProject);
        }

        /// <summary>
        /// Reading DummyElements creates the dummy node if it is missing, so merging a dummy branch
        /// always leaves that node under the root.
        /// </summary>
        public void Merge(ElementNode branch, bool compareBothSides = false)
        {
            if (branch == null) throw new NullReferenceException("Branch passed in is null!");

            if (branch.NodeData.Kind == (int)NodeKindSpecial.DummyElements)
            {
                MergeNodesRecursively(DummyElements, branch, null, compareBothSides);
            }
            else
            {
                MergeNodesRecursively(_root, branch, null, compareBothSides);
            }
        }

        /// <summary>
        /// Unlike Merge, this always starts at the root, and target-element children are matched by
        /// find expression against target rather than by node equality.
        /// </summary>
        public void MergeWithElementValidation(ElementNode branch, ArtOfTest.Common.ITargetElement target)
        {
            MergeNodesRecursively(_root, branch, target);
        }

        /// <summary>
        /// As in Merge, a dummy branch is searched under the dummy node, and this lookup creates
        /// that node if it did not exist.
        /// </summary>
        public ElementNode Find(ElementNode branch)
        {
            if (branch == null) throw new NullReferenceException("Branch passed in is null!");
            if (branch.NodeData.Kind == (int)NodeKindSpecial.DummyElements)
            {
                return FindNodeRecursively(DummyElements.Children, branch);
            }
            else
            {
                return FindNodeRecursively(_root.Children, branch);
            }
        }

        /// <summary>
        /// ElementRemoved is raised only when the branch was found. RemoveByDescriptor climbs to
        /// the root, removing desc from every shadow table on the way. RemoveSelfIfNeeded then
        /// climbs again, detaching each node that has no shadows left and stopping at the dummy
        /// root kind.
        /// </summary>
        public void Remove(ElementDescriptor desc)
        {
            ElementNode node = Find(desc.GetBranch());
            if (node != null)
            {
                node.RemoveByDescriptor(desc);
                node.RemoveSelfIfNeeded();
                OnElementRemoved(desc);
            }
        }

        public List<ElementDescriptor> FindAssociatedDescriptors(AutomationStepBase step)
        {
            // Only the first descriptor of the step is looked up. With none, FirstOrDefault yields
            // a default pair whose Value is null, so FindLeafNode returns null and this method
            // does too.
            ElementDescriptor desc = step.AutoStep.ElementDescriptors.FirstOrDefault().Value;

            ElementNode element = FindLeafNode(desc);
            if (element == null)
            {
                return null;
            }
            else
            {
                List<ElementDescriptor> result = new List<ElementDescriptor>();
                foreach (ElementDescriptor pDescriptor in element.Shadows.Keys)
                {
                    if (!pDescriptor.IsIndependent && pDescriptor.OwnerStep != null)
                    {
                        result.Add(pDescriptor);
                    }
                }
                return result;
            }
        }

        public ElementNode Root
        {
            get { return _root; }
        }

        /// <summary>
        /// Matches node at this level. If node has children, the search descends with its first
        /// child into the match's children and returns that result. A branch that matches at every
        /// level yields its deepest node, while a miss at any level yields null. Exceptions are
        /// logged and the match found so far is returned.
        /// </summary>
        private ElementNode FindNodeRecursively(ElementNodeCollection collection, ElementNode node)
        {

            ElementNode resultNode = null;

            lock (node)
            {
                try
                {
                    resultNode = GetMatchingNode(collection, node);

                    if (resultNode != null)
                    {
                        foreach (ElementNode child in node.Children)
                        {
                            return FindNodeRecursively(resultNode.Children, child);
                        }
                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "FindNodeRecursively - Fail traversing nodes collection.", new object[0]);
                }
            }

            return resultNode;
        }

        internal ElementNode FindNode(ElementNodeCollection collection, ElementNode node)
        {
            ElementNode resultNode = null;

            lock (node)
            {
                try
                {
                    if (node.NodeData.Kind == (int)NodeKindSpecial.DummyElements)
                    {
                        resultNode = GetMatchingNode(DummyElements.Children, node);
                    }
                    else
                    {
                        resultNode = GetMatchingNode(collection, node);
                    }

                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "FindNodeRecursively - Fail traversing nodes collection.", new object[0]);
                }
            }

            return resultNode;
        }
        internal ElementNode FindLeafNode(ElementDescriptor elementDescriptor)
        {
            if (elementDescriptor == null)
            {
                return null;
            }
            else
            {
                return FindLeafNodeRecursively(_root.Children, elementDescriptor);
            }
        }

        /// <summary>
        /// Every node of this level is checked for a leaf holding the descriptor before any
        /// descent, then each child subtree is searched in order. A leaf at this level therefore
        /// wins over a deeper one.
        /// </summary>
        private ElementNode FindLeafNodeRecursively(ElementNodeCollection collection, ElementDescriptor descriptor)
        {

            foreach (ElementNode node in collection)
            {
                if (node.Children.Count <= 0 && node.Shadows.ContainsKey(descriptor))
                {
                    return node;
                }
            }

            foreach (ElementNode node in collection)
            {
                var resultNode = FindLeafNodeRecursively(node.Children, descriptor);
                if (resultNode != null) return resultNode;
            }

            return null;
        }

        /// <summary>
        /// The first pass runs over a List copy and calls each child's Equals, which uses that
        /// child's Match. With compareBothSides, the reverse call node.Equals(n), using node's
        /// Match, is also tried to catch matches that hold only one way.
        /// </summary>
        internal ElementNode GetMatchingNode(ElementNodeCollection collection, ElementNode node, bool compareBothSides = false)
        {
            lock (collection)
            {
                ElementNode result = new List<ElementNode>(collection).FirstOrDefault(n => n.Equals(node));
                if (result == null & compareBothSides)
                {
                    return collection.FirstOrDefault(n => node.Equals(n));
                }

                return result;
            }
        }

        private void MergeNodesRecursively(ElementNode root, ElementNode node, ITargetElement target, bool compareBothSides = false)
        {

            ElementNode mergedNode = MergeOrAddNode(root, node, compareBothSides);
            foreach (ElementNode child in node.Children)
            {
                if (target != null && ElementNode.IsTargetElement(child))
                {
                    MergetTargetElement(child, target, mergedNode);
                }
                else
                {
                    // compareBothSides is not passed on, so below the top node matching is
                    // one-sided.
                    MergeNodesRecursively(mergedNode, child, target);
                }
            }
        }

        /// <summary>
        /// An incoming target element is folded into an existing target child when target matches
        /// that child's last find expression and their control types are assignable in either
        /// direction. In that case the incoming data takes over the child's clauses and is stored
        /// as a shadow of it. Otherwise, including when explorerNode has no children, the node is
        /// merged or added as usual.
        /// </summary>
        private void MergetTargetElement(ElementNode node, ITargetElement target, ElementNode explorerNode)
        {
            
            if (explorerNode.Children.Count == 0)
            {
                MergeOrAddNode(explorerNode, node);
                return;
            }

            foreach (ElementNode curChild in explorerNode.Children)
            {

                if (ElementNode.IsTargetElement(curChild))
                {
                    IFindExpression findExp = (curChild.NodeData as FindExpressionElement).FindExpressions.Values.Last();
                    if (target.Match(findExp))
                    {
                        if (ElementNode.AreNodesAssignableFromEachOther(curChild, node))
                        {
                            FindExpressionElement findExpressionData = node.NodeData as FindExpressionElement;

                            (findExpressionData).FindExpressions.Values.Last().Update(findExp.Clauses);
                            (findExpressionData).ClearUniqueKey();

                            curChild.AddShadow(node.NodeData, node.AssociatedDescriptor);
                            return;
                        }
                        
                    }
                }
            }

            MergeOrAddNode(explorerNode, node);
        }

        /// <summary>
        /// Returns the existing equal child, or else a clone of node renamed to be unique among
        /// root's children and attached to its data's events. AddShadow copies the merged node's
        /// Name onto the incoming data, so that data takes the unique name too.
        /// </summary>
        private ElementNode MergeOrAddNode(ElementNode root, ElementNode node, bool compareBothSides = false)
        {
            ElementNode mergedNode = GetMatchingNode(root.Children, node, compareBothSides);
            bool addNode = false;

            if (mergedNode == null)
            {
                mergedNode = node.Clone();
                EnsureUniqueName(ref mergedNode, root.Children);
                addNode = true;
                mergedNode.Attach();
            }

            mergedNode.AddShadow(node.NodeData, node.AssociatedDescriptor);

            if (addNode)
            {
                root.AddChild(mergedNode);
            }
            return mergedNode;
        }

        internal ElementNode DummyElements
        {
            get
            {
                if (_dummyElements == null)
                {
                    _dummyElements = ElementNode.CreateNodeNoDescriptor(new DummyElementsNode());
                    _dummyElements.SetProject(_ownerProject);
                    _root.InsertChild(0, _dummyElements);
                    _dummyElements.Children.NodeRemoved += Children_NodeRemoved;
                }

                return _dummyElements;
            }
        }

        internal bool HasDummyElements
        {
            get
            {
                return _dummyElements != null;
            }
        }

        void Children_NodeRemoved(object sender, ElementNodeEventArgs e)
        {
            // Runs after every removal from the dummy node. Once the node is empty, it unhooks
            // this handler, leaves the root and is set to null, so the next DummyElements read
            // creates a new one.
            if (_dummyElements.Children.Count == 0)
            {
                _dummyElements.Children.NodeRemoved -= Children_NodeRemoved;
                _root.Children.Remove(_dummyElements);
                _dummyElements = null;
            }
        }

        /// <summary>
        /// Appends a counter to the original name until no existing name matches, ignoring case.
        /// For example, with 'Button' and 'Button0' taken, 'Button' fails, 'Button0' fails, and
        /// 'Button1' is used. 'Pages' is always treated as taken.
        /// </summary>
        public static void EnsureUniqueName(ref ElementNode node, ElementNodeCollection collection)
        {
            int copyNumber = 0;
            string friendlyName = node.Name;
            List<string> existingNames = collection.GetNodeNames();

            existingNames.Add("Pages");
            existingNames = existingNames.Where(n => n != null).ToList();

            while (existingNames.Where(n => n.Equals(friendlyName, StringComparison.OrdinalIgnoreCase)).Count() > 0)
            {
                friendlyName = string.Format("{0}{1}", node.Name, copyNumber);
                copyNumber++;
            }

            node.Name = friendlyName;
        }

        private void OnElementRemoved(ElementDescriptor elementDescriptor)
        {
            if (ElementRemoved != null)
            {
                ElementRemoved(elementDescriptor);
            }
        }
    }
}
