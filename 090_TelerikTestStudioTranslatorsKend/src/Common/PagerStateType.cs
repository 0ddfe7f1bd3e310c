/*
 * Lists two pager quantities as options: page count and page size.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
	public enum PagerStateType
	{
		PageCount,

		PageSize
	}
}
