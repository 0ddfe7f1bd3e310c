using System.IO;
using ArtOfTest.WebAii.Execution.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Finds the test that an 'Execute Test' step names in a local run: the project's own file, at
    /// the step's path relative to the project folder.
    /// </summary>
    internal class LocalRunnerTestFinder : IRunnerTestFinder
    {
        public string EnsureSubTestExistsByPath(string deploymentPath, string originalTestPath)
        {
            string path = Path.Combine(deploymentPath, originalTestPath);
            return File.Exists(path) ? path : null;
        }
    }
}
