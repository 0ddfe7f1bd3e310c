namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    /// <summary>
    /// Common enumerations for the code generator
    /// </summary>
    public class CommonEnumerators
    {
        /// <summary>
        /// Holds no members; kept only as a type.
        /// </summary>
        public CommonEnumerators()
        {
        }
    }
}
