using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    /// <summary>
    /// KendoUIIsOrIsNotQuickTask is abstract class that defines basic method for all quick tasks where
    /// related property is with Is / IsNot comparison type.
    /// </summary>
    public abstract class KendoUIIsOrIsNotQuickTask : KendoUIQuickTask
    {
        #region Quick Task Methods

        /// <summary>
        /// Quick Task kind
        /// </summary>
        public override QuickTaskRole Role
        {
            // Returns the plain Verification role without Extraction, so these tasks offer no
            // extraction.
            get { return QuickTaskRole.Verification; }
        }
        #endregion
    }
}
