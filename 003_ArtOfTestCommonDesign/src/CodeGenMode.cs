namespace ArtOfTest.Common.Design
{
	public enum CodeGenMode
	{
		/// <summary>
		/// OneWay is 0 and so is the default value.
		/// </summary>
		OneWay = 0,
		CodedStep,
		/// <summary>
		/// Code of generated unit tests, which read their data rows from the test context.
		/// </summary>
		GenerateTests
	}
}
