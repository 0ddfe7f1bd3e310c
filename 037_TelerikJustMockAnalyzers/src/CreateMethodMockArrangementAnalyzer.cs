/*
 * Reports an informational suggestion to arrange a mock on each simple or generic name that
 * resolves to a public method or property. Initialize registers AnalyzeSyntaxNode for
 * IdentifierName and GenericName nodes. That callback first skips names inside attributes or
 * inside a method marked with a test attribute. It then resolves the name through the semantic
 * model and passes a method or property symbol to the matching Get...Diagnostic helper, which
 * supplies the member kind and display name for MessageFormat.
 */
using System.Collections.Immutable;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Telerik.JustMock.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class CreateMethodMockArrangementAnalyzer : DiagnosticAnalyzer
    {
        /////////// Diagnostic description for the code fix /////////////
        public const string DiagnosticId = DiagnosticIds.MockArrange.JMA001;
        private const string Title = "Create a mock arrangement for method or property call";
        private const string MessageFormat = "Create a mock arrangement for {0} '{1}'";
        private const string Category = "UnitTesting";
        private const string Description = "This action creates a code snippet with an arrangement for method or property call.";
        private const string HelpLinkUri = "https://docs.vendor.example/devtools/justmock/getting-started/api-basics/arrange#arrange-mocks";

        private static readonly DiagnosticDescriptor Rule = new DiagnosticDescriptor(
            DiagnosticId,
            Title,
            MessageFormat,
            Category,
            DiagnosticSeverity.Info,
            isEnabledByDefault: true,
            description: Description,
            helpLinkUri: HelpLinkUri,
            customTags: "JustMock");

        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics => ImmutableArray.Create(Rule);

        /////////// Analyzer and symbol analysis invocation on compare build symbols /////////////
        public override void Initialize(AnalysisContext context)
        {
            context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
            context.EnableConcurrentExecution();
            // Both kinds are needed: a call such as Get<int>() is a GenericName, not an
            // IdentifierName, and would otherwise go unanalyzed.
            context.RegisterSyntaxNodeAction(AnalyzeSyntaxNode, SyntaxKind.IdentifierName, SyntaxKind.GenericName);
        }

        private static void AnalyzeSyntaxNode(SyntaxNodeAnalysisContext context)
        {
            var node = context.Node;
            var semanticModel = context.SemanticModel;

            // Names anywhere inside an attribute are skipped, and so are names inside a method
            // declaration that carries a test attribute. Helper methods of a test class are still
            // analyzed.
            var skipAnalysis = IsInAttribute(node) || IsInTestMethod(node, semanticModel);
            if (skipAnalysis)
            {
                return;
            }

            ExpressionSyntax expression = null;
            switch (node.Kind())
            {
                case SyntaxKind.IdentifierName:
                    // The name is rebuilt from its own identifier, and for generic names also from
                    // its type argument list. That result is what GetSymbolInfo resolves below.
                    expression = ((IdentifierNameSyntax)node).WithIdentifier(((IdentifierNameSyntax)node).Identifier);
                    break;
                case SyntaxKind.GenericName:
                    var genericNode = (GenericNameSyntax)node;
                    expression = genericNode.WithIdentifier(genericNode.Identifier).WithTypeArgumentList(genericNode.TypeArgumentList);
                    break;
                default:
                    break;
            }

            if (expression == null)
            {
                return;
            }

            Diagnostic diagnostic = null;
            // Symbol is null when the name does not bind to a single symbol, for example an
            // unresolved or ambiguous name, and then nothing is reported.
            var nodeSymbol = semanticModel.GetSymbolInfo(expression).Symbol;
            // Only declared accessibility is tested here. The switch below limits reports to
            // methods and properties, so public types or fields produce nothing.
            var isPublicMethodOrProperty = nodeSymbol != null && nodeSymbol.DeclaredAccessibility == Accessibility.Public;
            if (isPublicMethodOrProperty)
            {
                switch (nodeSymbol.Kind)
                {
                    case SymbolKind.Method:
                        diagnostic = GetMethodSymbolDiagnostic((IMethodSymbol)nodeSymbol, node.GetLocation());
                        break;
                    case SymbolKind.Property:
                        diagnostic = GetPropertySymbolDiagnostic((IPropertySymbol)nodeSymbol, node.GetLocation());
                        break;
                    default:
                        break;
                }
            }

            if (diagnostic != null)
            {
                context.ReportDiagnostic(diagnostic);
            }
        }

        private static Diagnostic GetMethodSymbolDiagnostic(IMethodSymbol methodSymbol, Location location)
        {
            var isGeneric = methodSymbol.IsGenericMethod;
            if (!isGeneric)
            {
                return Diagnostic.Create(Rule, location, "method", methodSymbol.Name);
            }

            // Names come from the method's type parameters, not the call's type arguments. For a
            // method declared as Get<T, U>, any call yields 'Get<T, U>', and the message reads
            // Create a mock arrangement for generic method 'Get<T, U>'.
            var typeArgumentNames = methodSymbol.TypeParameters.Select(typeParam => typeParam.Name).ToArray();
            var formattedArgumentNames = string.Join(", ", typeArgumentNames);
            var genericSymbolAnnotation = methodSymbol.Name + "<" + formattedArgumentNames + ">";
            return Diagnostic.Create(Rule, location, "generic method", genericSymbolAnnotation);
        }

        private static Diagnostic GetPropertySymbolDiagnostic(IPropertySymbol propertySymbol, Location location)
        {
            return Diagnostic.Create(Rule, location, "property", propertySymbol.Name);
        }

        private static bool IsInAttribute(SyntaxNode node)
        {
            // FindParentNode checks the node itself and then each ancestor up to the root, so
            // nesting at any depth inside an attribute counts.
            var parentAttributeNode = SyntaxNodeHelpers.FindParentNode(node, current => current.Kind() == SyntaxKind.Attribute);
            return parentAttributeNode != null;
        }

        private static bool IsInTestMethod(SyntaxNode node, SemanticModel semanticModel)
        {
            // Only the nearest enclosing MethodDeclaration is examined. Names in constructors,
            // property bodies or field initializers have none, so the method returns false and
            // those names are analyzed; the type test below also covers the null returned in that
            // case.
            var parentMethodDeclarationNode = SyntaxNodeHelpers.FindParentNode(node, current => current.Kind() == SyntaxKind.MethodDeclaration);
            var hasParentMethodDeclaration = parentMethodDeclarationNode is MethodDeclarationSyntax;
            if (hasParentMethodDeclaration)
            {
                var methodSymbol = semanticModel.GetDeclaredSymbol((MethodDeclarationSyntax)parentMethodDeclarationNode);
                if (methodSymbol != null)
                {
                    return TestMethodHelper.IsMethodsWithTestAttributes(methodSymbol);
                }
            }

            return false;
        }
    }
}
