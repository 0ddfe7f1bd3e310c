namespace ArtOfTest.Common.Design
{
	/// <summary>
	/// Used to describe the possible view layout in a sentence step. If not set
	/// the stepview will use descriptor information to determine which to use.
	/// </summary>
	public enum StepViewModelType
	{
		/// <summary>
		/// Standard is 0 and so is the default value.
		/// </summary>
		Standard = 0,
		PrimaryBranch,
		DependentBranch		
	}
}
