using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design;

using Autofac;
namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions
{
    /// <summary>
    /// Some extensions methods used to acquire a specific
    /// LightElement properties. 
    /// </summary>
    public static class LightElementNodeExtensions
    {
        /// <summary>
        /// Returns null when no scoped container is set, or when nothing can be resolved. The
        /// lookup methods below dereference the result without checking, except for the two
        /// UpdateDescriptor methods.
        /// </summary>
        private static ElementsProvider ElementsProvider
        {
            get
            {
                if (ScopedContainer == null) return null;
                // A provider registered directly in the scoped container is preferred. Otherwise
                // it is resolved from the current project's scope, keyed by the project's
                // VsProjectPath.
                if (ScopedContainer.IsRegistered<ElementsProvider>()) return ScopedContainer.Resolve<ElementsProvider>();
                if (Orchestrator.Current != null)
                {
                    var projectId = Orchestrator.Current.Project.VsProjectPath;
                    return Orchestrator.Current.UIProject.GetProjectScope(projectId).ResolveKeyed<ElementsProvider>(projectId);
                }
                return null;
            }
        }

        private static LightTestsProvider LightProvider
        {
            get
            {
                // In standalone mode, or without an orchestrator, the provider comes from the
                // scoped container. Otherwise it comes from the project scope keyed by
                // VsProjectPath.
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    return ScopedContainer.Resolve<LightTestsProvider>();
                }
                var projectId = Orchestrator.Current.Project.VsProjectPath;
                return Orchestrator.Current.UIProject.GetProjectScope(projectId).ResolveKeyed<LightTestsProvider>(projectId);
            }
        }

        private static ProjectDataManager DataManager
        {
            get
            {
                // Resolved the same way as LightProvider.
                if (Orchestrator.Current == null || Orchestrator.Current.SKU == DesignSKU.Standalone)
                {
                    return ScopedContainer.Resolve<ProjectDataManager>();
                }
                var projectId = Orchestrator.Current.Project.VsProjectPath;
                return Orchestrator.Current.UIProject.GetProjectScope(projectId).ResolveKeyed<ProjectDataManager>(projectId);
            }
        }

       
        /// <summary>
        /// Must be assigned before any extension method here is used. Both the standalone branches
        /// and ElementsProvider rely on it.
        /// </summary>
        internal static ILifetimeScope ScopedContainer { get; set; }

        /// <summary>
        /// This LightElementNodeExt is provided to use a much faster and more simple way to 
        /// find elements in large nodes. There is a trade-off here since this
        /// extentsion only searches in-memory structures like Root nodes and
        /// their children.
        /// </summary>
        /// <param name="node">The actual Element Node</param>
        /// <returns>The Light Element Node colleted from the 
        /// in memory Element Provider.</returns>
        public static LightElementNode GetLightElementFromNodeSimple(this ElementNode node)
        {
            if (node == null)
            {
                return null;
            }

            LightElementNode lController = null;
            
            // This is a depth-first, pre-order search, so the first match in tree order is
            // returned.
            foreach (var lChildNode in ElementsProvider.RootNode.Children)
            {
                if (lChildNode.Node == node)
                {
                    return lChildNode;
                }

                if (lChildNode.Children.Count > 0)
                {
                    lController = GetLightElementFromNodeSimpleRecursive(lChildNode.Children, node);
                    if (lController != null)
                    {
                        return lController;
                    }
                }
            }

            return lController;
        }

        private static LightElementNode GetLightElementFromNodeSimpleRecursive(IList<LightElementNode> children, ElementNode node)
        {
            LightElementNode lController = null;
            foreach (var lChildNode in children)
            {
                if (lChildNode.Node == node)
                {
                    return lChildNode;
                }

                if (lChildNode.Children.Count > 0)
                {
                    lController = GetLightElementFromNodeRecursive(lChildNode.Children, node);
                    if (lController != null)
                    {
                        return lController;
                    }
                }
            }

             return lController;
        }

        /// <summary>
        /// Get a light element from a node that is part of a large node.
        /// </summary>
        /// <param name="node">The actual element node.</param>
        /// <returns>The light representation of an element node.</returns>
        public static LightElementNode GetLightElementFromNode(this ElementNode node)
        {
            if (node == null)
            {
                return null;
            }

            LightElementNode lController = null;
            foreach (var lChildNode in ElementsProvider.RootNode.Children)
            {
                // Shadows is keyed by descriptor, so the match compares the given node's
                // AssociatedDescriptor with the keys, not the node itself.
                if (lChildNode.Node == node || lChildNode.Node.Shadows.ContainsKey(node.AssociatedDescriptor))
                {
                    return lChildNode;
                }

                if (lChildNode.Children.Count > 0)
                {
                    lController = GetLightElementFromNodeRecursive(lChildNode.Children, node);
                    if (lController != null)
                    {
                        return lController;
                    }
                }
            }

            return lController;
        }

        private static LightElementNode GetLightElementFromNodeRecursive(IList<LightElementNode> children, ElementNode node)
        {
            LightElementNode lController = null;
            foreach (var lChildNode in children)
            {
                if (lChildNode.Node == node || lChildNode.Node.Shadows.ContainsKey(node.AssociatedDescriptor))
                {
                    return lChildNode;
                }

                if (lChildNode.Children.Count > 0)
                {
                    lController = GetLightElementFromNodeRecursive(lChildNode.Children, node);
                    if (lController != null)
                    {
                        return lController;
                    }
                }
            }

            return lController;
        }

        
        /// <summary>
        /// Gets a LightTest based on the type of element descriptor passed in.
        /// </summary>
        /// <param name="desc">An element descriptor that has knowledge of its owner test.</param>
        /// <returns>The light test that owns the provide element descriptor if found, otherwise null.</returns>
        public static LightTest GetLightTestFromDescriptor(this ElementDescriptor desc)
        {
            string path;
            // Try to get the the owner test based on the descriptor. TestPath and OwnerDescriptor are never set.
            if (ElementsProvider.CachedDescriptors.ContainsKey(desc))
            {
                path = ElementsProvider.CachedDescriptors[desc];
            }
            else
            {
                path = ElementsProvider.CachedDescriptors.FirstOrDefault(kvp => kvp.Key.FindExpressionInfo.GetUniqueKey() == desc.FindExpressionInfo.GetUniqueKey()).Value;
            }
                

            // Get the actual LightTest.
            return LightProvider.CachedTests.FirstOrDefault(lt => lt.Path == path);
        }

        /// <summary>
        /// Gets a LightTest based on the type of light element node passed in.
        /// This recursively gets tests for all children.
        /// </summary>
        /// <param name="lightNode">An light element node that has knowledge of its owner test.</param>
        /// <returns>The light test that owns the provide element descriptor if found, otherwise null.</returns>
        public static List<string> GetTestsPathsForLightNode(this LightElementNode lightNode)
        {
            List<string> retList = new List<string>();            
            if (lightNode.NodeType == ElementType.Collection)
            {
                foreach (var lChildNode in lightNode.Children)
                {
                    // Paths are de-duplicated against what is already collected. An empty
                    // collection gives an empty list.
                    var newCachedTestsPath = GetTestsPathsForLightNode(lChildNode).Where(path => !string.IsNullOrEmpty(path) && !retList.Contains(path));
                    retList.AddRange(newCachedTestsPath);
                }
            }
            else
            {
                // A copy of the cache is taken so that the loop does not read a dictionary the
                // provider may change while it runs.
                var cachedDesc = new Dictionary<ElementDescriptor, string>(ElementsProvider.CachedDescriptors);
                // Getting the list of all shadowed descriptors (shared by multiple tests)
                foreach (var elementDescriptor in lightNode.Node.Shadows.Keys)
                {
                    string testPath = "";
                    if (cachedDesc.ContainsKey(elementDescriptor))
                    {
                        testPath = cachedDesc[elementDescriptor];
                    }
                    else
                    {
                        // A descriptor missing from the cache is resolved by walking its element
                        // branch for the first descendant whose descriptor is cached.
                        testPath = GetElementTestPath(elementDescriptor.GetBranch());
                    }
                    
                    if (!string.IsNullOrEmpty(testPath) && !retList.Contains(testPath))
                    {
                        retList.Add(testPath);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Depth-first search. It returns the owning test path of the node or its first cached
        /// descendant, and an empty string when there is none.
        /// </summary>
        private static string GetElementTestPath(ElementNode node)
        {
            if(node == null)
            {
                return string.Empty;
            }
            
            if(ElementsProvider.CachedDescriptors.ContainsKey(node.AssociatedDescriptor))
            {
                return ElementsProvider.CachedDescriptors[node.AssociatedDescriptor];
            }
            foreach (var childNode in node.Children)
            {
                var testPath = GetElementTestPath(childNode);
                if(!string.IsNullOrEmpty(testPath))
                {
                    return testPath;
                }
            }
            return string.Empty;
            
        }

        /// <summary>
        /// Gets a light test based on an element descriptor and opens it.
        /// </summary>
        /// <param name="desc">Element descriptor.</param>
        public static Test GetTestFromDescriptor(this ElementDescriptor desc)
        {
            if (!ElementsProvider.CachedDescriptors.ContainsKey(desc))
            {
                return null;
            }

            // Try to get the the owner test based on the descriptor. TestPath and OwnerDescriptor are never set.
            var testPath = ElementsProvider.CachedDescriptors[desc];

            // Get the actual light test file and open.
            return DataManager.ProjectModule.GetTest(testPath) as Test;
        }

        /// <summary>
        /// Gets the step owner of a descriptor or related children.
        /// </summary>
        public static AutomationStepBase GetTestStepFromDescriptor(this ElementDescriptor desc)
        {
            Test test = GetTestFromDescriptor(desc);
            if (test != null)
            {
                foreach (var step in test.Steps)
                {
                    if(step.RunTimeId == desc.OwnerStepRuntimeId)
                    {
                        desc.OwnerStep = step;
                        return step;
                    }

                    if(step.AutoStep != null)
                    {
                        if( step.AutoStep is LogicalDescriptor )
                        {
                            foreach( var branch in (step.AutoStep as LogicalDescriptor).Branches)
                            {
                                var sChildStep = GetTestStepFromDescriptorRecursive(branch.Value, desc);
                                if(sChildStep != null)
                                {
                                    desc.OwnerStep = sChildStep;
                                    return sChildStep;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Manually update the descriptor associated with an AutomationStepBase if it is 
        /// currently reference by the ElementProvider
        /// </summary>
        /// <param name="step">Current AutomationStepBase</param>
        /// <param name="newId">A new Id used to replace AutomationStepBase's current RunTimeId</param>
        public static void UpdateDescriptorAutomationStepId(this AutomationStepBase step, Guid newId)
        {
            if (ElementsProvider == null)
                return;
            // Only the first cached descriptor owned by this step is updated. FirstOrDefault on
            // the dictionary yields a default pair with a null Key when nothing matches.
            var keyValuePair = ElementsProvider.CachedDescriptors.FirstOrDefault(d => d.Key.OwnerStepRuntimeId == step.RunTimeId);
            if (keyValuePair.Key != null)
            {
                keyValuePair.Key.OwnerStepRuntimeId = newId;
            }
        }
        /// <summary>
        /// Manually update the order that a step is associated with, whith its descriptor
        /// </summary>
        /// <param name="step">The current automation step ( Action step )</param>
        /// <param name="newOrder">the new order associated with the same step ( RunTimeId )</param>
        public static void UpdateDescriptorAutomationStepOrder(this AutomationStepBase step, int newOrder)
        {
            // Returns quietly when no elements provider can be resolved, so this can be called
            // during a step reorder with no project.
            if (ElementsProvider == null)
                return;
            var keyValuePair = ElementsProvider.CachedDescriptors.FirstOrDefault(d => d.Key.OwnerStepRuntimeId == step.RunTimeId);
            if (keyValuePair.Key != null)
            {
                keyValuePair.Key.OwnerStepOrder = newOrder;
            }
        }

        /// <summary>
        /// Walks one logical branch, descending into nested logical steps, and stops at the first
        /// step whose RunTimeId equals the descriptor's owner id.
        /// </summary>
        private static AutomationStepBase GetTestStepFromDescriptorRecursive(LogicalBranchData branchData, ElementDescriptor desc)
        {
            foreach (var step in branchData.StepList)
            {
                if (step.RunTimeId == desc.OwnerStepRuntimeId)
                {
                    desc.OwnerStep = step;
                    return step;
                }

                if (step.AutoStep != null)
                {
                    if (step.AutoStep is LogicalDescriptor)
                    {
                        foreach (var branch in (step.AutoStep as LogicalDescriptor).Branches)
                        {
                            var sChildStep = GetTestStepFromDescriptorRecursive(branch.Value, desc);
                            if (sChildStep != null)
                            {
                                desc.OwnerStep = sChildStep;
                                return sChildStep;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
