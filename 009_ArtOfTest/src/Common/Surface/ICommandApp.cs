namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Menu application that runs a single command instead of showing UI.
    /// </summary>
    internal interface ICommandApp : IMenuApplication
    {
        /// <summary>
        /// Executes the command to perform
        /// </summary>
        /// <returns>True to dismiss the menu after execution.</returns>
        bool Execute();
    }
}
