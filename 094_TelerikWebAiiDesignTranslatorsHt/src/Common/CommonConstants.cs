/*
 * Holds one string constant that the verification descriptors pass to their Category attribute.
 */
namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public static class CommonConstants
    {
        #region Constants (1)
        public const string DescriptorPropertyCategory = "Behavior";
        #endregion Constants
    }
}
