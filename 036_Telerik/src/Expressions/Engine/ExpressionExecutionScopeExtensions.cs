/*
 * Flattens the definitions visible from an execution scope by walking from the scope itself up
 * through each parent until it reaches a scope with no parent. Results are produced lazily, the
 * scope's own entries come before those of its ancestors, and duplicates are not merged.
 */
namespace Telerik.Expressions.Engine
{
    using System.Collections.Generic;
    using System.Linq;

    internal static class ExpressionExecutionScopeExtensions
    {
        /// <summary>
        /// Returns a list of variable definitions as seen from the scope
        /// </summary>
        public static IEnumerable<VariableDefinition> EffectiveVariables(this ExpressionExecutionScope scope)
        {
            return SelfAndParents(scope).SelectMany((s => s.Variables));
        }

        public static IEnumerable<FunctionDefinition> EffectiveFunctions(this ExpressionExecutionScope scope)
        {
            return SelfAndParents(scope).SelectMany((s => s.Functions));
        }

        /// <summary>
        /// Starts at the immediate parent, so the scope itself is excluded; SelfAndParents prepends
        /// it.
        /// </summary>
        private static IEnumerable<ExpressionExecutionScope> Parents(this ExpressionExecutionScope scope)
        {
            ExpressionExecutionScope parent = scope.Parent;
            while (parent != null)
            {
                yield return parent;

                parent = parent.Parent;
            }
        }
               
        private static IEnumerable<ExpressionExecutionScope> SelfAndParents(this ExpressionExecutionScope scope)
        {
            return (new[] { scope }).Concat(Parents(scope));
        }
    }
}
