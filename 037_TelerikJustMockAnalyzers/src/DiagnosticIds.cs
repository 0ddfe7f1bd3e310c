/*
 * Holds the ID strings that the two analyzers expose as their DiagnosticId constants, grouped by
 * mock action.
 */
namespace Telerik.JustMock.Analyzers
{
    internal static class DiagnosticIds
    {
        internal static class MockCreate
        {
            internal const string JMC001 = "JMC001";
        }

        internal static class MockArrange
        {
            internal const string JMA001 = "JMA001";
        }
    }
}
