namespace ArtOfTest.Common.Design
{
	/// <summary>
	/// An enum to describe which product we are running in so that code can be changed based on whether
	/// we are runnin in VSTS/VSTT or Professional or Standalone
	/// </summary>
	internal enum DesignSKU
	{
		/// <summary>
		/// Explicit numbers; keep them fixed when adding new values.
		/// </summary>
		VSTS = 0,
		Professional = 1,
		SketchPad = 2,
		MSTest = 3,
		TestHost = 4,
		Standalone = 5
	}
}
