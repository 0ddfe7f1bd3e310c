/*
 * Reports an informational suggestion to create a mock on each non-generic reference type
 * definition that is not recognized as test code. Initialize registers AnalyzeSymbol for named
 * types. AnalyzeSymbol filters each type, asks TestMethodHelper whether the type or any of its
 * methods carries a test attribute, and reports on the type's first location with the type name as
 * the message argument.
 */
using System.Collections.Immutable;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Telerik.JustMock.Analyzers
{
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public class CreateClassMockAnalyzer : DiagnosticAnalyzer
    {
        /////////// Diagnostic description for the code fix /////////////
        public const string DiagnosticId = DiagnosticIds.MockCreate.JMC001;
        private const string Title = "Create a mock for type name";
        private const string MessageFormat = "Create a mock for type name '{0}'";
        private const string Category = "UnitTesting";
        private const string Description = "This action creates a code snippet with a mocked instance from a given type using default mocking behavior.";
        private const string HelpLinkUri = "https://docs.vendor.example/devtools/justmock/getting-started/api-basics/create#create-mock-instances";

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
            // Generated code is neither analyzed nor reported on.
            context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
            // Callbacks may run in parallel, and AnalyzeSymbol copes with that because it is
            // static and keeps no shared state.
            context.EnableConcurrentExecution();
            context.RegisterSymbolAction(AnalyzeSymbol, SymbolKind.NamedType);
        }

        private static void AnalyzeSymbol(SymbolAnalysisContext context)
        {
            var typeSymbol = (INamedTypeSymbol)context.Symbol;

            // Value types such as structs and enums are skipped here, and so are generic
            // definitions such as class Foo<T>.
            var isTypeSymbol = typeSymbol.IsDefinition && typeSymbol.IsReferenceType && !typeSymbol.IsGenericType;
            if (!isTypeSymbol)
            {
                return;
            }

            // Test classes return here, so they are never offered a mock of themselves.
            var isValidTypeSymbol = TestMethodHelper.IsHavingTestAttribute(typeSymbol) || TestMethodHelper.IsHavingMethodsWithTestAttributes(typeSymbol);
            if (isValidTypeSymbol)
            {
                return;
            }

            // A partial class has several locations, and only the first is used, so the suggestion
            // appears on just one part.
            var diagnostic = Diagnostic.Create(Rule, typeSymbol.Locations.First(), typeSymbol.Name);
            context.ReportDiagnostic(diagnostic);
        }
    }
}
