/*
 * Tells counting all data items apart from counting only selected items.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
	public enum ItemCountType
	{
		Data,

		Selected
	}
}
