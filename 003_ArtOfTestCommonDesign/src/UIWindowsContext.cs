namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// used by the UserInterface to determine which tabs and behaviors are valid
    /// at any given time.
    /// </summary>
    public enum UIWindowsContext
    {
        /// <summary>
        /// Explicit values; keep existing numbers when adding contexts.
        /// </summary>
        Project = 0,
        Record = 1,
        TestLists = 2,
        Results = 3,
        Help = 4,
        Welcome = 5,
		Shared = 6,
		Reports = 7,
		Performance = 8,
		/// <summary>
		/// The view of the commands of the recorder's capture window, which the IDE's welcome view never executes
		/// (named by the standalone IDE, part 078).
		/// </summary>
		CaptureWindow = 9,
		/// <summary>
		/// The shared commands (Cut, Copy, Paste), which work in whichever view is active: the standalone IDE's main
		/// window routes them there under this name.
		/// </summary>
		Active = Shared
    }
}
