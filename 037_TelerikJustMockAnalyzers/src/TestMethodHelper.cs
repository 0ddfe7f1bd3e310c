/*
 * Decides whether a type or method belongs to test code by matching attribute class names against
 * fixed MSTest, NUnit and xUnit lists. Both analyzers use it to keep their suggestions out of
 * tests. Matching compares only the simple class name, so an attribute with the same name from any
 * namespace counts.
 */
using System.Linq;
using Microsoft.CodeAnalysis;

namespace Telerik.JustMock.Analyzers
{
    internal static class TestMethodHelper
    {
        internal static bool IsHavingTestAttribute(INamedTypeSymbol namedTypeSymbol)
        {
            // At class level only TestClassAttribute is recognized. NUnit or xUnit test classes
            // count only through attributes on their methods.
            return namedTypeSymbol.GetAttributes().Any(attribute => IsTestClassAttribute(attribute));
        }

        internal static bool IsHavingMethodsWithTestAttributes(INamedTypeSymbol namedTypeSymbol)
        {
            // GetMembers lists members declared on this type only, so test methods inherited from
            // a base class do not make the type count. One matching attribute on any method is
            // enough.
            return namedTypeSymbol.GetMembers()
                                  .Where(member => member.Kind == SymbolKind.Method)
                                  .SelectMany(member => member.GetAttributes())
                                  .Any(attribute => IsTestMethodAttribute(attribute));
        }

        internal static bool IsMethodsWithTestAttributes(IMethodSymbol methodSymbol)
        {
            return methodSymbol.GetAttributes().Any(attribute => IsTestMethodAttribute(attribute));
        }

        private static bool IsTestClassAttribute(AttributeData attribute)
        {
            var isMsTest = attribute.AttributeClass.Name == "TestClassAttribute";
            return isMsTest;
        }

        private static bool IsTestMethodAttribute(AttributeData attribute)
        {
            // Setup and teardown attributes count as test-method markers too, so code inside those
            // methods is also skipped by the arrangement analyzer.
            return IsMsTestMethodAttribute(attribute) || IsNunitTestMethodAttribute(attribute) || IsXunitTestMethodAttribute(attribute);
        }

        private static bool IsMsTestMethodAttribute(AttributeData attribute)
        {
            var isMsTestMethod = attribute.AttributeClass.Name == "TestMethodAttribute" ||
                                 attribute.AttributeClass.Name == "TestInitializeAttribute" ||
                                 attribute.AttributeClass.Name == "TestCleanupAttribute" ||
                                 attribute.AttributeClass.Name == "ClassInitializeAttribute" ||
                                 attribute.AttributeClass.Name == "ClassCleanupAttribute" ||
                                 attribute.AttributeClass.Name == "AssemblyInitializeAttribute" ||
                                 attribute.AttributeClass.Name == "AssemblyCleanupAttribute";
            return isMsTestMethod;
        }

        private static bool IsNunitTestMethodAttribute(AttributeData attribute)
        {
            var isNunitTestMethod = attribute.AttributeClass.Name == "TestAttribute" ||
                                    attribute.AttributeClass.Name == "TestCaseAttribute" ||
                                    attribute.AttributeClass.Name == "TestCaseSourceAttribute" ||
                                    attribute.AttributeClass.Name == "SetUpAttribute" ||
                                    attribute.AttributeClass.Name == "TearDownAttribute" ||
                                    attribute.AttributeClass.Name == "OneTimeSetUpAttribute" ||
                                    attribute.AttributeClass.Name == "OneTimeTearDownAttribute" ||
                                    attribute.AttributeClass.Name == "TestFixtureSetUpAttribute" ||
                                    attribute.AttributeClass.Name == "TestFixtureTearDownAttribute";
            return isNunitTestMethod;
        }

        private static bool IsXunitTestMethodAttribute(AttributeData attribute)
        {
            // For xUnit, FactAttribute is the only name matched.
            var isXunitTestMethod = attribute.AttributeClass.Name == "FactAttribute";
            return isXunitTestMethod;
        }
    }
}
