using System;
using System.Diagnostics;
using System.IO;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xml = System.Xml;

using ArtOfTest.Common.Design;
using static ArtOfTest.Common.TraceInfo;

namespace ArtOfTest.WebAii.Design.Execution
{
    public static class RunHelper
    {
        /// <summary>
        /// Runs the test through MSTest.exe and builds a summary from its results file.
        /// </summary>
        /// <param name="fullTestPath"></param>
        /// <returns></returns>
        public static ResultSummary TestUsingMsTest(string fullTestPath)
        {
            // Every failure, including a missing VS90COMNTOOLS variable, ends up as an in-error
            // summary instead of an exception.
            try
            {
                // Get the path to MsTest.exe
                string vsToolPath = Environment.GetEnvironmentVariable("VS90COMNTOOLS", EnvironmentVariableTarget.Machine);
                // The IDE folder is resolved relative to the Common7\Tools path stored in the
                // variable.
                vsToolPath = Path.GetFullPath(Path.Combine(vsToolPath, @"..\IDE\MSTest.exe"));
                string tempFile = Path.GetTempPath() + Path.GetRandomFileName();

                // Reading all of stdout blocks until MSTest exits, so the results file is complete
                // before it is loaded.
                string rawOut = Process.Start(new ProcessStartInfo()
                {
                    FileName = vsToolPath,
                    Arguments = "/testcontainer:\"" + fullTestPath + "\" /resultsFile:\"" + tempFile + "\"",
                    WorkingDirectory = Path.GetDirectoryName(fullTestPath),
                    WindowStyle = ProcessWindowStyle.Maximized,
                    Verb = "Open",
                    RedirectStandardOutput=true,
                    UseShellExecute = false
                }).StandardOutput.ReadToEnd();
                
                Xml.XmlDocument doc = new Xml.XmlDocument();
                // If Load throws, the delete below is skipped and the temp file stays on disk.
                doc.Load(tempFile);
                File.Delete(tempFile);
                return new ResultSummary(doc, rawOut);
            }
            catch (Exception ex)
            {
                return new ResultSummary(string.Format("Unexpected error during execution of the following test '{0}'. Error: \r\n{1}",
                    fullTestPath,
                    ex.ToString()));
            }
        }

        /// <summary>
        /// Uses the global settings from BaseTest.
        /// </summary>
        public static ResultSummary Test(string fullTestPath, string fullPathToBinary)
        {
            return Test(fullTestPath, BaseTest.GetSettings(), fullPathToBinary);
        }

        /// <summary>
        /// Load the test and execute it
        /// </summary>
        /// <param name="fullTestPath"></param>
        /// <returns></returns>
        public static ResultSummary Test(string fullTestPath, Settings settingsToUse, string fullPathToBinary)
        {
            // Starts in error with an empty message; it is replaced on success or in the catch
            // block.
            var result = new ResultSummary(string.Empty);
            try
            {
                if (!File.Exists(fullTestPath))
                {
                    throw new FileNotFoundException(string.Format("Unable to find test file '{0}'", fullTestPath));
                }

                // Load all Translators from disk before registering and getting names
                Loader.LoadTranslatorGroups(true);

                // Load the test
                Test ts = Project.LoadTest(fullTestPath);

                // If test has codebehind, then we need the full path to the binaries

                if (ts.HasCodeBehind && !File.Exists(fullPathToBinary))
                {
                    // The binary is required only for tests with code-behind; without code-behind
                    // its path is still used for the working folders.
                    throw new FileNotFoundException(string.Format(
                        "Unable to find code behind binary file: '{0}'", fullPathToBinary));
                }

                // Create the executer
                ExecuteTestCommand cmd = new ExecuteTestCommand(ts, 
                    settingsToUse, 
                    new DesignTimeExecutionParams(), 
                    Path.GetDirectoryName(fullPathToBinary),
                    Path.GetDirectoryName(fullPathToBinary),
                    ExecutionType.VisualStudioExecution,
                    Guid.Empty,
                    Guid.Empty,
                    IntPtr.Zero,
                    new DebuggerOptions(),
                    false,
                    null);

                TestResult r = ExecutionEngine.ExecuteTest(cmd).TestResult;


                result =  new ResultSummary(r);
            }
            catch (Exception ex)
            {
                // Unlike TestUsingMsTest, this reports the exception as well as returning it in
                // the summary.
                Error.ReportException(ex, "Unexpected error during execution of the following test '{0}'.",
                        fullTestPath);
                result = new ResultSummary(string.Format("Unexpected error during execution of the following test '{0}'. Error: \r\n{1}",
                    fullTestPath,
                    ex.ToString()));
            }

            return result;
        }
    }

    /// <summary>
    /// Summary of the result transaction when none threaded.
    /// </summary>
    public class ResultSummary
    {
        /// <summary>
        /// This tells you if the test has passed.
        /// </summary>
        public bool Passed;

        /// <summary>
        /// This is the raw output of the execution or its error message.
        /// </summary>
        public string RawOutput;

        /// <summary>
        /// This is the XmlResult document.
        /// </summary>
        public Xml.XmlDocument VSResult;

        /// <summary>
        /// This is true when the test could not be executed because of an error that occured.
        /// </summary>
        public bool InError;
        /// <summary>
        /// Set only by the TestResult constructor; null in the error and XML forms.
        /// </summary>
        public TestResult Result;

        /// <summary>
        /// Creates a ResultSummary from a test result.
        /// </summary>
        /// <param name="result"></param>
        internal ResultSummary(TestResult result)
        {
            // Only ResultType.Pass counts as passed; InError stays false even when the test fails.
            Passed = (result.Result == ResultType.Pass);
            RawOutput = result.Message;

            Result = result;
        }

        /// <summary>
        /// Creates a ResultSummary that is in error! no test results were
        /// generated either because of an error executing the test or 
        /// finding the test
        /// </summary>
        /// <param name="error"></param>
        public ResultSummary(string error)
        {
            RawOutput = error;
            // Passed stays false, so callers should check InError to tell a run that could not
            // start from a failing test.
            InError = true;
        }

        /// <summary>
        /// Constructor for ResultSummary using the Xml document.  This is used
        /// for UnitTest executions.
        /// </summary>
        /// <param name="vsResult"></param>
        /// <param name="rawOutput"></param>
        public ResultSummary(Xml.XmlDocument vsResult, string rawOutput)
        {
            // Takes the first Counters element; the document must have one with total and passed
            // attributes or a parse error is thrown.
            Xml.XmlNode overAll = vsResult.GetElementsByTagName("Counters")[0];
            int total = int.Parse(overAll.Attributes["total"].Value);
            int passed = int.Parse(overAll.Attributes["passed"].Value);

            // All must pass
            Passed = (total == passed);
            RawOutput = rawOutput;
            VSResult = vsResult;
        }
    }
}
