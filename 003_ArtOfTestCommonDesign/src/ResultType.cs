/*
 * Test outcomes: Pass is 0, then Fail 1 and NotRun 2.
 */
namespace ArtOfTest.Common.Design
{
	public enum ResultType
	{
		Pass = 0,
		Fail,
		NotRun
	}
}
