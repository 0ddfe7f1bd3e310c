using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Telerik.JustMock.Analyzers
{
    public static class SyntaxNodeHelpers
    {
        /// <summary>
        /// Returns the given node or its closest ancestor that fulfils the matcher.
        /// Otherwise, returns null.
        /// </summary>
        /// <param name="node">Current node</param>
        /// <param name="matcher">Matcher that determines if a specific search condition is fulfilled</param>
        public static SyntaxNode FindParentNode(this SyntaxNode node, Func<SyntaxNode, bool> matcher)
        {
            // The walk begins at the node itself, so a matching starting node is returned
            // unchanged, and a null node returns null right away.
            while (node != null)
            {
                var isMatch = matcher(node);
                if (isMatch)
                {
                    return node;
                }

                node = node.Parent;
            }

            return null;
        }

        /// <summary>
        /// A null statement yields a placeholder comment in place of a snippet, so callers always
        /// receive text.
        /// </summary>
        public static string GetStatementText(StatementSyntax mockStatementSyntax)
        {
            //if the syntax is null (unknown case) we should not provide any snippet
            return mockStatementSyntax?.GetText().ToString() ?? "// This scenario is still not supported, please contact Telerik Support";
        }
    }
}
