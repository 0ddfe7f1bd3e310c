/*
 * Runs a test in one of two ways and always hands back a ResultSummary, whether the run worked or
 * failed. TestUsingMsTest starts MSTest.exe as a separate process and builds the summary from its
 * console output and its XML results file. The Test overloads load the test file and run it
 * in-process through ExecutionEngine. Both catch any exception and turn it into an error summary
 * instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Diagnostics;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Core;

#pragma warning disable 1591, 657

namespace ArtOfTest.WebAii.Design.Execution
{
    public static class Run
    {
        public static ResultSummary TestUsingMsTest(string fullTestPath)
        {
            try
            {
                // Reads the machine-level variable. If it is unset, vsPath is null, Path.Combine
                // throws, and the catch below reports that error.
                string vsPath = Environment.GetEnvironmentVariable("VS90COMNTOOLS",
                                                                   EnvironmentVariableTarget.
                                                                       Machine);

                // GetFullPath resolves the "..". For example, "C:\VS\Common7\Tools\" becomes
                // "C:\VS\Common7\IDE\MSTest.exe".
                string MsTestPath = Path.GetFullPath(Path.Combine(vsPath, "..\\IDE\\MSTest.exe"));
                // Path.GetTempPath ends with a separator, so plain concatenation gives a valid
                // path to a file with a random name in the temp folder.
                string resultFile = Path.GetTempPath() + Path.GetRandomFileName();
                ProcessStartInfo startInfo = new ProcessStartInfo
                                                 {
                                                     FileName = MsTestPath,
                                                     Arguments = "/testcontainer:\"" + fullTestPath + "\" " + "/resultsFile:\"" +
                                                                 resultFile + "\"",
                                                     WorkingDirectory = Path.GetDirectoryName(fullTestPath),
                                                     WindowStyle = ProcessWindowStyle.Maximized,
                                                     Verb = "Open",
                                                     RedirectStandardOutput = true,
                                                     UseShellExecute = false
                                                 };

                Process proc = Process.Start(startInfo);

                // ReadToEnd returns only when the process closes its output. This is also the wait
                // for the run to finish before the results file is read.
                string consoleOut = proc.StandardOutput.ReadToEnd();

                XmlDocument doc = new XmlDocument();
                doc.Load(resultFile);
                // The results file is deleted only after it has been loaded. If loading throws,
                // the file is left behind.
                File.Delete(resultFile);

                return new ResultSummary(doc, consoleOut);
            }
            catch (Exception ex)
            {
                return new ResultSummary(
                    String.Format("Unexpected error during execution of the following test '{0}'. Error: \r\n{1}", 
                        fullTestPath, ex.ToString()));
            }
        }

        public static ResultSummary Test(string fullTestPath, string fullPathToBinary)
        {
            // Uses the settings returned by BaseTest.GetSettings() and passes on to the overload
            // below.
            return Test(fullTestPath, BaseTest.GetSettings(), fullPathToBinary);
        }

        public static ResultSummary Test(string fullTestPath, Settings settingsToUse, string fullPathToBinary)
        {
            try
            {
                #region Checks
                //check if file exists
                if (!File.Exists(fullTestPath))
                {
                    throw new FileNotFoundException(String.Format("Unable to find test file '{0}'", fullTestPath));
                }

                #endregion
                Loader.LoadTranslatorGroups();

                //execute the test
                Test test = Project.LoadTest(fullTestPath);

                // The binary is required only for tests that have code-behind. It is still used
                // below to derive the directories either way.
                if (test.HasCodeBehind && !File.Exists(fullPathToBinary))
                {
                    throw new FileNotFoundException(String.Format("Unable to find code behind binary file: '{0}'", fullPathToBinary));
                }

                // Set the execution path to be the same as the used binary .... that way 
                // any and all relative resources will load 100%.
                string executionPath = Path.GetDirectoryName(fullPathToBinary);

                // Set the project path as the same as the binary.
                string projectPath = Path.GetDirectoryName(fullPathToBinary);

                ArtOfTest.WebAii.Design.Execution.TestResult result;
                // Runs the test synchronously. Both the execution path and the project path are
                // the binary's folder.
                result = ExecutionEngine.ExecuteTest(
                        test,
                        settingsToUse,
                        executionPath,
                        projectPath,
                        ExecutionType.VisualStudioExecution);

                return new ArtOfTest.WebAii.Design.Execution.ResultSummary(result);
            }

            catch (Exception ex)
            {
                // Callers get an error summary rather than an exception. The message includes the
                // test path and the full exception text.
                return new ArtOfTest.WebAii.Design.Execution.ResultSummary(
                    String.Format("Unexpected error during execution of the following test '{0}'. Error: \r\n{1}", 
                        fullTestPath, ex.ToString()));
            }
        }
    }
}
