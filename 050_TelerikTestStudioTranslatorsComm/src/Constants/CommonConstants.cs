using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.Common.Descriptors.ActionDescriptors;
using Telerik.TestStudio.Translators.Common.Descriptors.VerificationDescriptors;

namespace Telerik.TestStudio.Translators.Common.Constants
{
    /// <summary>
    /// Common constants used in multiple assemblies or projects of the Web translator
    /// </summary>
    public static class CommonConstants
    {
        // Categories
        public const string DescriptorPropertyCategory = "Behavior";

        // Namespaces
        public const string SynoNiaBlazorContolsNameSpace = "Telerik.TestingFramework.Controls.SynoNia.Blazor";

        public const string KendoAngularUIContolsNameSpace = "Telerik.TestingFramework.Controls.KendoUI.Angular";
    }

    public static class QuickTaskConstants
    {
        /// <summary>
        /// Both flags are set for comparer steps, because their value can be verified and extracted.
        /// </summary>
        public const QuickTaskRole BaseQuickTaskRole = QuickTaskRole.Verification | QuickTaskRole.Extraction;
        /// <summary>
        /// Is/IsNot steps are verifications only, so only the verification flag is set.
        /// </summary>
        public const QuickTaskRole IsOrIsNotQuickTaskRole = QuickTaskRole.Verification;
    }
}
