using System.Windows.Forms;

namespace Telerik.Web.UI.Translators.Common
{
    /// <summary>
    /// Values shared by every control translator.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// Category name given to descriptor properties.
        /// </summary>
        public const string DescriptorPropertyCategory = "Behavior";
    }

    /// <summary>
    /// A boolean logic only with "Is" "IsNot" as the possible operand
    /// </summary>
    public enum SimpleBooleanLogic
    {
        Is,
        IsNot
    }
}
