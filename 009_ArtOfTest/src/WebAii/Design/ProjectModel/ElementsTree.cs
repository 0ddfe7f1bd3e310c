/*
 * Keeps one shared tree of element locations under a root node. Merge walks a descriptor's branch
 * level by level. At each level it reuses a child equal to the branch node, or adds a renamed and
 * attached clone, and then records the branch's node data as a shadow there. Remove finds the node
 * matching a descriptor's full branch, strips that descriptor's shadows up the chain, and prunes
 * nodes that no descriptor still shares.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Translators;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal class ElementsTree
    {
        private ElementNode _root;
        private Project _ownerProject;

        internal ElementsTree(Project ownerProject)
        {
            // The root holds placeholder data and no descriptor. It is given the project so that
            // children added under it inherit that project.
            _root = new ElementNode(new RootNodeData(), null);
            _ownerProject = ownerProject;
            _root.SetProject(_ownerProject);
        }

        public ElementNode Root
        {
            get { return _root; }
        }

        /// <summary>
        /// Merge the given branch into this tree
        /// </summary>
        /// <param name="branch">The uri to use for merging and navigation.</param>
        public void Merge(ElementNode branch)
        {
            if (branch == null)
                throw new System.NullReferenceException("Branch passed in is null!");

            MergeNodesRecursively(_root, branch);
        }

        public ElementNode Find(ElementNode branch)
        {
            if (branch == null)
                throw new System.NullReferenceException("Branch passed in is null!");

            // The search begins at the root's children because branches start at their page node,
            // not at a root.
            return FindNodeRecursively(_root.Children, branch);
        }

        public void Remove(ElementDescriptor desc)
        {
            ElementNode n = Find(desc.GetBranch());
            if (n != null)
            {
                n.RemoveByDescriptor(desc);
                n.RemoveSelfIfNeeded();
            }
        }

        private ElementNode FindNodeRecursively(ElementNodeCollection collection, ElementNode node)
        {
            ElementNode n = GetMatchingNode(collection, node);
            if (n != null)
            {
                // Only the first child is followed, which fits branches built as single chains of
                // page, optional frame, optional region and element. The last node is returned
                // only if every level matches; otherwise the result is null.
                foreach (ElementNode child in node.Children)
                {
                    return FindNodeRecursively(n.Children, child);
                }
            }

            return n;
        }

        private ElementNode GetMatchingNode(ElementNodeCollection collection, ElementNode node)
        {
            return collection.FirstOrDefault(n => n.Equals(node));
        }

        private void MergeNodesRecursively(ElementNode root, ElementNode node)
        {
            ElementNode newParent = MergeOrAddNode(root, node);
            foreach (ElementNode child in node.Children)
            {
                MergeNodesRecursively(newParent, child);
            }
        }

        private ElementNode MergeOrAddNode(ElementNode root, ElementNode node)
        {
            ElementNode existingNode = GetMatchingNode(root.Children, node);
            bool addToRoot = false;
            if (existingNode == null)
            {
                // For a new location, the clone is renamed against its future siblings and
                // attached before it is added, so later edits to it reach every shadow.
                existingNode = node.Clone();
                EnsureUniqueName(ref existingNode, root.Children);
                addToRoot = true;
                existingNode.Attach();
            }

            // Whether the node is existing or new, it gains this descriptor's shadow at this
            // level.
            existingNode.AddShadow(node.NodeData, node.AssociatedDescriptor);

            if (addToRoot)
            {
                root.AddChild(existingNode);
            }

            return existingNode;
        }

        public static void EnsureUniqueName(ref ElementNode node, ElementNodeCollection collection)
        {
            int index = 0;
            string friendlyName = node.Name;
            List<string> names = collection.GetNodeNames();

            // The match ignores case. If "Login" and "login_0" are taken, a new "Login" tries
            // "Login_0", finds it taken, and becomes "Login_1". Each attempt appends the counter
            // to the original name, not to the last attempt.
            while (names.Where(n => n.Equals(friendlyName, System.StringComparison.OrdinalIgnoreCase)).Count() > 0)
            {
                friendlyName = string.Format("{0}_{1}", node.Name, index);
                index++;
            }

            node.Name = friendlyName;
        }
    }
}
