namespace Telerik.JustMock.AddIn
{
	/// <summary>
	/// The state that the package implementation shares with its commands and dialogs: the
	/// enabled flag of the profiler and the per-solution configuration.
	/// </summary>
	public interface IStateAddIn
	{
		bool Enabled { get; set; }

		JustMockSolutionConfiguration SolutionConfiguration { get; }
	}
}
