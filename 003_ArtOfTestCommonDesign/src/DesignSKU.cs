namespace ArtOfTest.Common.Design
{
	/// <summary>
	/// An enum to describe which product we are running in so that code can be changed based on whether
	/// we are runnin in VSTS/VSTT or Professional or Standalone
	/// </summary>
	public enum DesignSKU
	{
		/// <summary>
		/// Explicit numbers; keep them fixed when adding new values.
		/// </summary>
		VSTS = 0,
		Professional = 1,
		SketchPad = 2,
		MSTest = 3,
		TestHost = 4,
		Standalone = 5,
		TSHttpAgent = 6,
		Developer = 7,
		Testing = 8,
		EntLite = 9,
		ExecutionTestStudio = 10,
		IntegratedWithVS = 11,
		TestStudioWithTeamEditions = 12,
		VS = 13,
		WebAii = 14,
		/// <summary>
		/// The Visual Studio 2010 integration.
		/// </summary>
		VS2010 = 15
	}
}
