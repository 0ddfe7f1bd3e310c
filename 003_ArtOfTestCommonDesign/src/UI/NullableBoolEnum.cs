/*
 * Three-state boolean whose default value, zero, is Null.
 */
namespace ArtOfTest.Common.Design.UI
{
	public enum NullableBoolEnum
	{
		Null = 0,
		True = 1,
		False = 2
	}
}
