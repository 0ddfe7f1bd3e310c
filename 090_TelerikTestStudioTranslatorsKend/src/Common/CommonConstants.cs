/*
 * Holds the category name that descriptor editor properties are grouped under.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Common
{
	public static class CommonConstants
	{
		public const string DescriptorPropertyCategory = "Behavior";
	}
}
