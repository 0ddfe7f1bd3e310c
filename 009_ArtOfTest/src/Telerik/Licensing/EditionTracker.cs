using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;

namespace Telerik.Licensing
{
    /// <summary>
    /// The edition the design host runs as (Orchestrator.SKU): the execution edition (DesignSKU.ExecutionTestStudio,
    /// which the older IDE's tip sets for a run of tests outside a test project) runs tests only; the others open tests
    /// for editing, under the licence check that follows.
    /// </summary>
    public static class EditionTracker
    {
        /// <summary>
        /// True when a design host runs and its edition may edit tests (not the execution edition).
        /// </summary>
        public static bool IsDevEdition
        {
            get { return Orchestrator.Current != null && Orchestrator.Current.SKU != DesignSKU.ExecutionTestStudio; }
        }
    }
}
