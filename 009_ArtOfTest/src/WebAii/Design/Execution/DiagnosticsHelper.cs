using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Puts an element's edited find expression on the project's elements and on the steps that use the element
    /// (the find element dialog's save, a test update package's find-expression update).
    /// </summary>
    internal static class DiagnosticsHelper
    {
        /// <summary>
        /// Gives the element of the node, and every step's descriptor that shares it, the new expression (its
        /// expressions and backup search path; the friendly name stays) and, when newControlType is set (the element
        /// was replaced by another), that control type. A data-driven expression (dataDrivenFilter: the data source
        /// its value binds to) goes only to the descriptors of data-driven tests; onlyTest, onlyStep and
        /// onlyDescriptor, when given, narrow the descriptors to those. With splitElement the descriptors changed
        /// leave the node and stand as an element of their own. updatedDescriptors are the descriptors changed; their
        /// tests are marked dirty for Save All when markTestsChanged is set, and the project's elements code is written
        /// again. An error goes to onError when given, else it is thrown.
        /// </summary>
        internal static void UpdateFindExpressionForElement(ElementNode node, FindExpressionElement newExpression, Type newControlType,
            out List<ElementDescriptor> updatedDescriptors, bool splitElement, string dataDrivenFilter,
            Test onlyTest, AutomationStep onlyStep, ElementDescriptor onlyDescriptor, bool markTestsChanged, Action<Exception> onError)
        {
            updatedDescriptors = new List<ElementDescriptor>();
            try
            {
                List<ElementDescriptor> descriptors = node.Shadows.Keys.ToList();
                if (node.AssociatedDescriptor != null && !descriptors.Contains(node.AssociatedDescriptor))
                {
                    descriptors.Insert(0, node.AssociatedDescriptor);
                }

                foreach (ElementDescriptor descriptor in descriptors)
                {
                    Test test = descriptor.OwnerTest;
                    if ((onlyDescriptor != null && descriptor != onlyDescriptor)
                        || (onlyStep != null && descriptor.OwnerStep != onlyStep)
                        || (onlyTest != null && test != onlyTest)
                        || (!string.IsNullOrEmpty(dataDrivenFilter) && (test == null || !test.IsDataDriven)))
                    {
                        continue;
                    }

                    if (descriptor.FindExpressionInfo != null)
                    {
                        CopyExpression(newExpression, descriptor.FindExpressionInfo);
                    }
                    if (newControlType != null)
                    {
                        descriptor.HtmlControlType = newControlType;
                    }
                    updatedDescriptors.Add(descriptor);
                }

                if (!splitElement && updatedDescriptors.Count == descriptors.Count)
                {
                    // The node's own data follows when every descriptor of the element took the expression.
                    CopyExpression(newExpression, (FindExpressionElement)node.NodeData);
                }

                Project project = Orchestrator.Current != null ? Orchestrator.Current.Project : null;
                if (splitElement && project != null)
                {
                    foreach (ElementDescriptor descriptor in updatedDescriptors)
                    {
                        node.RemoveByDescriptor(descriptor);
                        project.Elements.Merge(descriptor.GetBranch());
                    }
                }

                if (markTestsChanged)
                {
                    foreach (Test test in updatedDescriptors.Select(d => d.OwnerTest).Where(t => t != null).Distinct())
                    {
                        test.SetTestDirty();
                    }
                }

                if (project != null)
                {
                    project.RegenerateElementsCode();
                }
            }
            catch (Exception ex)
            {
                if (onError == null)
                {
                    throw;
                }
                onError(ex);
            }
        }

        private static void CopyExpression(FindExpressionElement from, FindExpressionElement to)
        {
            if (from == to)
            {
                return;
            }
            to.FindExpressions.Clear();
            to.FindExpressions.AddRange(from.FindExpressions);
            to.BackupSearchClause = from.BackupSearchClause;
            to.ClearUniqueKey();
        }
    }
}
