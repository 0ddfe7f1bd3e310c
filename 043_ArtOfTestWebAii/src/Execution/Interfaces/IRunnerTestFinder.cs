namespace ArtOfTest.WebAii.Execution.Interfaces
{
    /// <summary>
    /// Defines that a class can construct a statement based on a provided deployment path and the original path.
    /// </summary>
    public interface IRunnerTestFinder
    {
        /// <summary>
        /// Returns the path to the sub test found using the provided parameters
        /// </summary>
        /// <param name="deploymentPath">Path to the root where the test project is located.</param>
        /// <param name="originalTestPath">Full path to the test file.</param>
        /// <returns>The key of the found sub test or null if none found.</returns>
        string EnsureSubTestExistsByPath(string deploymentPath, string originalTestPath);
    }
}
