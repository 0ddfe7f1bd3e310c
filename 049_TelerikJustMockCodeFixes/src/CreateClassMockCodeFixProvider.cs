/*
 * Offers a quick action for diagnostic JMC001 that shows a ready-made mock creation statement for
 * the type the diagnostic sits in. The provider walks up from the diagnostic position to the
 * nearest type declaration and wraps it in CreateClassMockCodeAction. That action builds a `var
 * mockX = Mock.Create<X>();` statement as syntax. Its only operation is a
 * CreateMockPreviewOperation that displays the statement's text, so the action adds no document
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Composition;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeFixes;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Telerik.JustMock.CodeFixes
{
  using static SyntaxFactory;
  /// <summary>
  /// Holds the declaration found by the provider and turns its name into the mock creation
  /// statement when the IDE asks for operations.
  /// </summary>
  internal class CreateClassMockCodeAction : CodeAction
  {
    private readonly TypeDeclarationSyntax typeDeclaration;

    public override string Title => "Create mock";

    public CreateClassMockCodeAction(TypeDeclarationSyntax typeDeclaration)
    {
      this.typeDeclaration = typeDeclaration;
    }

    protected override Task<IEnumerable<CodeActionOperation>> ComputeOperationsAsync(CancellationToken cancellationToken)
    {
      // Uses Identifier.ValueText, so for `class Foo` the preview shows `var mockFoo =
      // Mock.Create<Foo>();`.
      StatementSyntax mockDeclaration = MakeInstanceTypeArrangement(typeDeclaration.Identifier.ValueText);

      return Task.FromResult<IEnumerable<CodeActionOperation>>(new List<CodeActionOperation>
      {
        new CreateMockPreviewOperation(Analyzers.SyntaxNodeHelpers.GetStatementText(mockDeclaration))
      });
    }

    /// <summary>
    /// Plain concatenation with no change of case: "Foo" gives "mockFoo", and "foo" gives
    /// "mockfoo".
    /// </summary>
    private static string MakeMockVariableName(string typeName, string prefix = "mock")
    {
      return prefix + typeName;
    }

    private static StatementSyntax MakeInstanceTypeArrangement(string typeName)
    {

      string mockVariableName = MakeMockVariableName(typeName);

      // Builds the declaration as syntax nodes, not as a string. NormalizeWhitespace with a
      // four-space indent then inserts the spaces and the trailing semicolon layout that the
      // factory calls leave out.
      return LocalDeclarationStatement(VariableDeclaration(IdentifierName("var"))
                                        .WithVariables(SingletonSeparatedList<VariableDeclaratorSyntax>(VariableDeclarator(Identifier(mockVariableName))
                                                                                                        .WithInitializer(EqualsValueClause(InvocationExpression(MemberAccessExpression(
                                                                                                                                                                  SyntaxKind.SimpleMemberAccessExpression,
                                                                                                                                                                  IdentifierName("Mock"),
                                                                                                                                                                  GenericName(Identifier("Create")).WithTypeArgumentList(TypeArgumentList(SingletonSeparatedList<TypeSyntax>(IdentifierName(typeName)))))))))))
                        .NormalizeWhitespace("    ");
    }
  }


  [ExportCodeFixProvider("C#",Name = nameof(CreateClassMockCodeFixProvider))]
  [Shared]
  public class CreateClassMockCodeFixProvider : CodeFixProvider
  {
    public sealed override ImmutableArray<string> FixableDiagnosticIds => ImmutableArray.Create("JMC001");

    public sealed override FixAllProvider GetFixAllProvider()
    {
      // No fix all provider
      return null;
    }

    public sealed override async Task RegisterCodeFixesAsync(CodeFixContext context)
    {
      var root = await context.Document.GetSyntaxRootAsync(context.CancellationToken).ConfigureAwait(false);

      // Only the first diagnostic in the context is used to find the declaration.
      var diagnostic = context.Diagnostics.First();
      var diagnosticSpan = diagnostic.Location.SourceSpan;

      // Starts from the token at the diagnostic start, climbing out of trivia if needed, and takes
      // the nearest enclosing TypeDeclarationSyntax. For nested types this is the innermost one.
      var declaration = root.FindToken(diagnosticSpan.Start).Parent.AncestorsAndSelf(true).OfType<TypeDeclarationSyntax>().FirstOrDefault();

      // If no type declaration encloses the position, no fix is registered and nothing is offered.
      if (declaration != null)
      {
        context.RegisterCodeFix(new CreateClassMockCodeAction(declaration), diagnostic);
      }
    }
  }
}
