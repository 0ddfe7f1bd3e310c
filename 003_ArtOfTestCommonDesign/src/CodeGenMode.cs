namespace ArtOfTest.Common.Design
{
	public enum CodeGenMode
	{
		/// <summary>
		/// OneWay is 0 and so is the default value.
		/// </summary>
		OneWay = 0,
		CodedStep
	}
}
