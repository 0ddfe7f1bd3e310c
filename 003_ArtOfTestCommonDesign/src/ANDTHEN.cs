/*
 * Defines two members, AND with value 0 and THEN with value 1.
 */
namespace ArtOfTest.Common.Design
{
	public enum ANDTHEN
	{
		AND = 0, 
		THEN
	}
}
