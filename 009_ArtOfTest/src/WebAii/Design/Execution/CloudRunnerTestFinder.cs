using System;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.Execution.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Finds a test-as-step's sub test in a run whose project came from remote storage: the
    /// storage lays the project's files out in the deployment folder, but not always at the
    /// relative path the step names, so when that path holds nothing the sub test is the one file
    /// of the deployment folder (or below it) with the same name.
    /// </summary>
    internal class CloudRunnerTestFinder : IRunnerTestFinder
    {
        public string EnsureSubTestExistsByPath(string deploymentPath, string originalTestPath)
        {
            if (string.IsNullOrEmpty(deploymentPath) || string.IsNullOrEmpty(originalTestPath))
            {
                return null;
            }

            string path = Path.Combine(deploymentPath, originalTestPath);
            if (File.Exists(path))
            {
                return path;
            }

            if (!Directory.Exists(deploymentPath))
            {
                return null;
            }

            string fileName = Path.GetFileName(originalTestPath.Replace('\\', Path.DirectorySeparatorChar));
            return Directory.EnumerateFiles(deploymentPath, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
