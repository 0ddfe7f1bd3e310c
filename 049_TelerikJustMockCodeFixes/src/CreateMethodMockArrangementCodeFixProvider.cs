/*
 * Offers a quick action for diagnostic JMA001 that shows a JustMock arrangement rebuilt from the
 * method call or property access at the diagnostic. The provider picks the nearest invocation or
 * identifier and passes it, along with the semantic model, to
 * CreateMethodMockArrangementCodeAction. The action climbs to the enclosing call or member access
 * and resolves its symbol. It then rewrites the receiver as a mock variable and wraps the result
 * in `Mock.Arrange(() => ...)`, or in `Mock.ArrangeSet` for property assignments. As with the
 * class fix, the result is only shown through CreateMockPreviewOperation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

using Telerik.JustMock.Analyzers;

namespace Telerik.JustMock.CodeFixes
{
  using static SyntaxFactory;
  internal class CreateMethodMockArrangementCodeAction : CodeAction
  {
    private readonly ExpressionSyntax member;
    private readonly SemanticModel semanticModel;

    public override string Title => "Create mock";

    public CreateMethodMockArrangementCodeAction(ExpressionSyntax member, SemanticModel semanticModel)
    {
      this.member = member;
      this.semanticModel = semanticModel;
    }

    protected override Task<IEnumerable<CodeActionOperation>> ComputeOperationsAsync(CancellationToken cancellationToken)
    {
      StatementSyntax arrangementExpression = null;

      // An arrangement is built only when the diagnosed node is an identifier name.
      if (member.IsKind(SyntaxKind.IdentifierName))
      {
        // The predicate matches an invocation whose parent exists and is not itself an invocation.
        // A call is therefore handled as a method arrangement before any property access is
        // considered.
        var parent = member.FindParentNode((current) => current.Kind() == SyntaxKind.InvocationExpression && current.Parent != null && current.Parent.Kind() != SyntaxKind.InvocationExpression);
        if (parent != null)
        {
          arrangementExpression = MakeMethodMockArrangement(parent as InvocationExpressionSyntax, semanticModel);
        }
        else
        {
          // The predicate matches a member access whose parent is not another member access. In
          // `a.B.C`, that is the whole `a.B.C`, not `a.B`.
          var memberAccess = member.FindParentNode((current) => current.Kind() == SyntaxKind.SimpleMemberAccessExpression && current.Parent != null && current.Parent.Kind() != SyntaxKind.SimpleMemberAccessExpression);

          if (memberAccess == null)
          {
            // A bare identifier such as `Prop`, used with no receiver, is arranged as it stands.
            memberAccess = member;
          }

          arrangementExpression = MakePropertyMockArrangement(memberAccess as ExpressionSyntax, semanticModel);
        }
      }

      return Task.FromResult<IEnumerable<CodeActionOperation>>(new List<CodeActionOperation>
      {
        new CreateMockPreviewOperation(Analyzers.SyntaxNodeHelpers.GetStatementText(arrangementExpression))
      });
    }

    private static StatementSyntax MakeMethodMockArrangement(InvocationExpressionSyntax invocation, SemanticModel semanticModel, string prefix = "mock")
    {
      // If the call does not resolve to a method symbol, the method returns null and no
      // arrangement is produced.
      var method = semanticModel.GetSymbolInfo(invocation).Symbol as IMethodSymbol;

      if (method == null)
      {
        return null;
      }

      // Static members are arranged on the type itself, so the type name is used as the receiver.
      // Instance members get a mock variable; for example, a method on Calculator gives
      // "mockCalculator".
      string mockVariableName = method.IsStatic ? method.ContainingType.Name : prefix + method.ContainingType.Name;

      // Skip 1 drops the first identifier, which is the original receiver. For `calc.Add(x)`, the
      // names [calc, Add] become `mockCalculator.Add(x)`.
      var mockStatement = MakeMockStatement(MakeMockInvocationExpression(mockVariableName, invocation, 1));

      if (!method.IsStatic)
      {
        mockStatement = AdjustInstanceMockStatement(mockVariableName, mockStatement);
      }

      return mockStatement.NormalizeWhitespace("    ");
    }

    private static StatementSyntax MakePropertyMockArrangement(ExpressionSyntax memberAccessSyntax, SemanticModel semanticModel, string prefix = "mock")
    {
      var property = semanticModel.GetSymbolInfo(memberAccessSyntax).Symbol as IPropertySymbol;

      if (property == null)
      {
        return null;
      }

      string mockVariableName = property.IsStatic ? property.ContainingType.Name : prefix + property.ContainingType.Name;

      var isAssignment = false;
      // Counts as a setter only when this expression is the left operand of a simple assignment.
      // In `y = svc.Name`, the access is treated as a read.
      if (memberAccessSyntax.Parent != null && memberAccessSyntax.Parent.Kind() == SyntaxKind.SimpleAssignmentExpression)
      {
        isAssignment = (memberAccessSyntax.Parent as AssignmentExpressionSyntax).Left == memberAccessSyntax;
      }

      // For example, `svc.Name = "a"` on a Service instance gives `Mock.ArrangeSet(() =>
      // mockService.Name = "a")`, while a read gives `Mock.Arrange(() => mockService.Name)`.
      var mockStatement = MakeMockStatement(isAssignment ? MakeMockAssignmentExpression(mockVariableName, memberAccessSyntax.Parent as ExpressionSyntax, 1) : MakeMockMemeberAccessExpression(mockVariableName, memberAccessSyntax, 1), isAssignment);

      if (!property.IsStatic)
      {
        mockStatement = AdjustInstanceMockStatement(mockVariableName, mockStatement);
      }

      return mockStatement.NormalizeWhitespace("    ");
    }

    /// <summary>
    /// Wraps the rebuilt expression in a parameterless lambda passed as the single argument to
    /// Mock.Arrange, or to Mock.ArrangeSet when isPropertySet is true.
    /// </summary>
    private static ExpressionStatementSyntax MakeMockStatement(ExpressionSyntax arrangementLambdaExpression, bool isPropertySet = false)
    {
      return ExpressionStatement(
                   InvocationExpression(
                     MemberAccessExpression(
                       SyntaxKind.SimpleMemberAccessExpression,
                       IdentifierName("Mock"),
                       IdentifierName(isPropertySet ? "ArrangeSet" : "Arrange")))
                   .WithArgumentList(
                     ArgumentList(
                       SingletonSeparatedList(
                         Argument(
                           ParenthesizedLambdaExpression(arrangementLambdaExpression))))));
    }

    private static ExpressionStatementSyntax AdjustInstanceMockStatement(string mockVariableName,
      ExpressionStatementSyntax mockStatement)
    {
      // The statement is freshly built, so setting this single comment as its leading trivia loses
      // nothing. The comment tells the user which mock variable the arrangement expects.
      mockStatement =
        mockStatement.WithLeadingTrivia(
          Comment(string.Format("// This arrangement assumes existance of mock instance '{0}' created with Mock.Create", mockVariableName)));
      return mockStatement;
    }

    /// <summary>
    /// Rebuilds the access chain on the mock variable from the identifiers inside nodeToMock,
    /// ignoring identifiers that lie inside an argument. With names [foo, Bar] and skip 1 the
    /// result is "mockFoo.Bar".
    /// </summary>
    private static ExpressionSyntax MakeMockMemeberAccessExpression(string mockVariableName, ExpressionSyntax nodeToMock, int skip = -1)
    {
      // DescendantNodes excludes nodeToMock itself. The filter also drops identifiers that have an
      // Argument between them and nodeToMock, so names used in call arguments never enter the
      // chain.
      List<IdentifierNameSyntax> names = nodeToMock.DescendantNodes()
        .OfType<IdentifierNameSyntax>()
        .Where(identifier => identifier.Kind() == SyntaxKind.IdentifierName && identifier.Parent != null && !identifier.Ancestors().TakeWhile(ancestor => ancestor != nodeToMock).Any(ancestor => ancestor.IsKind(SyntaxKind.Argument)))
        .ToList();

      // When skip is not smaller than the count, it is reset to 0 and nothing is dropped. For
      // example, names [Bar] with skip 1 are kept whole. The default -1 never skips.
      skip = names.Count > skip ? skip : 0;

      if (skip > 0)
      {
        names = names.Skip(skip).ToList();
      }

      int i = 0;
      // The first segment is the mock variable, or the first name when the variable name is empty.
      // The second segment is the next name. If there are no names, as for a bare IdentifierName,
      // nodeToMock itself is used, giving `mockX.Prop`.
      MemberAccessExpressionSyntax memberAccessExpressionSyntax = MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, string.IsNullOrEmpty(mockVariableName) ? names[i++] : IdentifierName(mockVariableName), names.Count() == 0 ? nodeToMock as SimpleNameSyntax : names[i++]);

      // Any remaining names are chained left to right, so [A, B, C] after the mock variable give
      // `mock.A.B.C`.
      while (i < names.Count())
      {
        memberAccessExpressionSyntax = MemberAccessExpression(
                  SyntaxKind.SimpleMemberAccessExpression,
                  memberAccessExpressionSyntax,
                  names[i++]);
      }

      return memberAccessExpressionSyntax;
    }

    private static ExpressionSyntax MakeMockInvocationExpression(string mockVariableName, ExpressionSyntax nodeToMock, int skip = -1)
    {
      // Reuses the original argument list unchanged, so the arrangement shows the call's own
      // argument expressions.
      return InvocationExpression(MakeMockMemeberAccessExpression(mockVariableName, nodeToMock, skip)).WithArgumentList((nodeToMock as InvocationExpressionSyntax).ArgumentList);
    }

    private static ExpressionSyntax MakeMockAssignmentExpression(string mockVariableName, ExpressionSyntax nodeToMock, int skip = -1)
    {
      // Only the left side is rebuilt on the mock variable; the right-hand value is kept as
      // written.
      return AssignmentExpression(SyntaxKind.SimpleAssignmentExpression, MakeMockMemeberAccessExpression(mockVariableName, (nodeToMock as AssignmentExpressionSyntax).Left, skip), (nodeToMock as AssignmentExpressionSyntax).Right);
    }
  }

  [ExportCodeFixProvider("C#", Name = nameof(CreateMethodMockArrangementFixProvider))]
  [Shared]
  public class CreateMethodMockArrangementFixProvider : CodeFixProvider
  {
    public sealed override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("JMA001");

    public sealed override FixAllProvider GetFixAllProvider()
    {
      // No fix all provider
      return null;
    }

    public sealed override async Task RegisterCodeFixesAsync(CodeFixContext context)
    {
      var root = await context.Document.GetSyntaxRootAsync(context.CancellationToken).ConfigureAwait(false);

      var diagnostic = context.Diagnostics.First();
      var diagnosticSpan = diagnostic.Location.SourceSpan;

      // The first match while walking up wins. When the diagnostic starts on an identifier token,
      // its IdentifierName is chosen before any enclosing invocation.
      var member = root.FindToken(diagnosticSpan.Start).Parent.AncestorsAndSelf(true).FirstOrDefault(node => node.IsKind(SyntaxKind.InvocationExpression) || node.IsKind(SyntaxKind.IdentifierName)) as ExpressionSyntax;

      if (member != null)
      {
        var semanticModel = await context.Document.GetSemanticModelAsync(context.CancellationToken).ConfigureAwait(false);
        // The action needs the semantic model to resolve symbols, so nothing is registered without
        // one.
        if (semanticModel != null)
        {
          context.RegisterCodeFix(new CreateMethodMockArrangementCodeAction(member, semanticModel), diagnostic);
        }
      }
    }

  }
}
