/*
 * Turns a RunResult, given as an object or loaded from a saved result file, into a Visual Studio
 * TRX XML document and can then publish that file to a Team Foundation server by running
 * MSTest.exe. CreateTRX stores the result and output path in fields and calls Write, which builds
 * the whole document through the Create helpers and saves it. PublishToServer reads those same
 * fields, so a CreateTRX call must come first: the arguments it builds point MSTest at filePath,
 * which Write has already given its .trx suffix. MSTest output is gathered by event handlers, and
 * after MSTest exits the TRX file is deleted and the output is optionally shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Microsoft.Win32;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    public class PublishManager : ArtOfTest.Common.Design.Extensibility.IPublishManager
    {
        /// <summary>
        /// Keys that the dictionary passed to PublishToServer must contain; CreatePublishInfoArgs
        /// reads each one with the indexer, so a missing key throws KeyNotFoundException.
        /// </summary>
        internal const string SERVER = "server";
        internal const string BUILD_ID = "buildId";
        internal const string PROJECT = "project";
        internal const string PLATFORM = "platform";
        internal const string FLAVOR = "flavor";

        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose values, named by version such as "11.0",
        /// hold a Visual Studio install folder; it is used when the tools environment variable is
        /// not set.
        /// </summary>
        private const string VsTMKey = @"SOFTWARE\Microsoft\VisualStudio\SxS\VS7";
        /// <summary>
        /// Set by CreateTRX and read by Write and CreateCountersNode.
        /// </summary>
        private RunResult currentResult;
        /// <summary>
        /// Rebuilt by each Write; the Create helpers and AttributeCreator make their nodes from it,
        /// so they only work once Write has assigned it.
        /// </summary>
        private XmlDocument xmlDocument;
        /// <summary>
        /// Output path from CreateTRX, possibly extended with .trx by Write; later passed to MSTest
        /// and deleted by ProcessExited.
        /// </summary>
        private string filePath;
        private Dictionary<string, string> publishInfo;
        /// <summary>
        /// Filled by ProcessOutputDataReceived and shown by ProcessExited; the line counter below
        /// lets the first two output lines be dropped.
        /// </summary>
        private string msTestMessages;
        private int msTestLineCounter;
        private bool showReport;

        /// <summary>
        /// Creates a TRX file at the specified output path with the provided run result.
        /// The ".trx" extension is appended to the path when it is missing.
        /// </summary>
        public bool CreateTRX(object runResult, string outputPath)
        {
            try
            {
                // A runResult that is not a RunResult becomes null here, so Write throws at its
                // first use and the call returns false through the catch below.
                currentResult = runResult as RunResult;
                filePath = outputPath;
                Write();

                return true;
            }
            catch (Exception e)
            {
                TraceInfo.TeamFoundation.ReportException(e, "PublishManager.CreateTRX");
                return false;
            }            
        }

        public bool CreateTRX(string aiiResultPath, string outputPath)
        {
            try
            {
                // The missing-file case is thrown only so it reaches the same reporting path and
                // false return as any load or write failure.
                if (!File.Exists(aiiResultPath))
                {
                    throw new FileNotFoundException("The file'" + aiiResultPath + "' was not found!");
                }

                FileHandler<RunResult> handler = new FileHandler<RunResult>();
                RunResult result = handler.LoadFromDisk(aiiResultPath);
                currentResult = result;
                filePath = outputPath;
                Write();
                return true;
            }
            catch (Exception e)
            {
                TraceInfo.TeamFoundation.ReportException(e, "PublishManager.CreateTRX");
                return false;
            }
        }

        protected void Write()
        {
            // A fresh document is made on each call, so a second Write on the same instance does
            // not append to the previous run.
            xmlDocument = new XmlDocument();

            XmlNode root = CreateRoot();
            xmlDocument.AppendChild(root);

            XmlNode testRunConfig = CreateTestRunConfigNode();
            root.AppendChild(testRunConfig);
            XmlElement descriptionElement = xmlDocument.CreateElement("Description");
            descriptionElement.InnerText = "Test Results for " + currentResult.Name;
            testRunConfig.AppendChild(descriptionElement);

            XmlElement deploymentElement = xmlDocument.CreateElement("Deployment");
            XmlAttribute runDeploymentRootAttribute = xmlDocument.CreateAttribute("runDeploymentRoot");
            runDeploymentRootAttribute.Value = currentResult.RootName;
            deploymentElement.Attributes.Append(runDeploymentRootAttribute);
            testRunConfig.AppendChild(deploymentElement);

            XmlElement testTypeSpecific = xmlDocument.CreateElement("TestTypeSpecific");
            testRunConfig.AppendChild(testTypeSpecific);

            // Any failure marks the summary Failed; otherwise the run is NotExecuted only when
            // every result was not run, e.g. 4 results with NotRunCount 4, and Completed in other
            // cases, such as 4 results with 1 not run.
            XmlElement resultSummary = xmlDocument.CreateElement("ResultSummary");
            string outcome = "Completed";
            if (currentResult.FailedCount != 0)
            {
                outcome = "Failed";
            }
            else if (currentResult.NotRunCount == currentResult.TestResults.Count)
            {
                outcome = "NotExecuted";
            }
            AttributeCreator(resultSummary, "outcome", outcome);
            root.AppendChild(resultSummary);
            resultSummary.AppendChild(CreateCountersNode());

            XmlElement times = xmlDocument.CreateElement("Times");
            root.AppendChild(times);
            // Run times are converted to local time before formatting; creation, queuing and start
            // all reuse the run start time.
            string startTime = (ConvertDateTimeToSpecificString(currentResult.StartTime.ToLocalTime()));
            string endTime = (ConvertDateTimeToSpecificString(currentResult.EndTime.ToLocalTime()));
            AttributeCreator(times, "creation", startTime);
            AttributeCreator(times, "queuing", startTime);
            AttributeCreator(times, "start", startTime);
            AttributeCreator(times, "finish", endTime);

            XmlElement testDefinitions = xmlDocument.CreateElement("TestDefinitions");
            root.AppendChild(testDefinitions);

            XmlElement testLists = xmlDocument.CreateElement("TestLists");
            root.AppendChild(testLists);

            // Every TestEntry and result is linked to this first list; the second list's id equals
            // the TestRunConfiguration id written by CreateTestRunConfigNode.
            Guid defaultExecutionListId = new Guid("8c84fa94-04c1-424b-9868-57a2d4851a1d");
            testLists.AppendChild(CreateTestListEntry(defaultExecutionListId, "Results Not in a List"));
            testLists.AppendChild(CreateTestListEntry(new Guid("19431567-8539-422a-85d7-44ee4e166bda"), "All Loaded Results"));

            XmlElement testEntries = xmlDocument.CreateElement("TestEntries");
            root.AppendChild(testEntries);
            XmlElement results = xmlDocument.CreateElement("Results");
            root.AppendChild(results);

            // Tracks TestIds already given a GenericTest definition, so a test that ran several
            // times gets one definition but one TestEntry and one result per run, tied together by
            // a new execution GUID; e.g. test A run twice yields 1 definition, 2 entries and 2
            // results.
            HashSet<string> resultGuids = new HashSet<string>();


            foreach (TestResult result in currentResult.TestResults)
            {
                Guid executionId = Guid.NewGuid();
                if (!resultGuids.Contains(result.TestId))
                {
                    resultGuids.Add(result.TestId);
                    testDefinitions.AppendChild(CreateDefinitionEntry(result.TestId, result.TestName, result.TestPath));
                }
                testEntries.AppendChild(CreateTestEntry(result.TestId, defaultExecutionListId, executionId));
                results.AppendChild(CreateResultEntry(executionId, defaultExecutionListId, result));
            }

            // The suffix is added only to a non-empty path and the check is case-sensitive, so
            // "run.TRX" becomes "run.TRX.trx"; the updated path stays in filePath for the later
            // publish and delete.
            if (!string.IsNullOrEmpty(filePath))
            {
                if (!filePath.EndsWith(".trx"))
                {
                    filePath += ".trx";
                }
            }

            xmlDocument.Save(filePath);
        }        
        
        private XmlNode CreateRoot()
        {
            // Each call gives the run a new random id, so repeated exports of the same result
            // differ in run id.
            Guid runId = Guid.NewGuid();
            XmlElement root = xmlDocument.CreateElement("TestRun");
            AttributeCreator(root, "id", runId.ToString());
            // The run is named after the current user.
            AttributeCreator(root, "name", Environment.UserName);
            // The user that ran the tests.
            AttributeCreator(root, "runUser", Environment.UserName);
            // Namespace of Visual Studio test result files.
            AttributeCreator(root, "xmlns", "http://microsoft.com/schemas/VisualStudio/TeamTest/2006");
            return root;
        }

        private XmlNode CreateTestRunConfigNode()
        {
            XmlElement root = xmlDocument.CreateElement("TestRunConfiguration");
            AttributeCreator(root, "name", "Local Test Run");
            AttributeCreator(root, "id", "19431567-8539-422a-85d7-44ee4e166bda");
            return root;
        }

        /// <summary>
        /// Only total, executed, passed, failed and notExecuted come from the run; executed is
        /// total minus NotRunCount, e.g. 10 results with 3 not run gives 7, and every other counter
        /// is written as zero.
        /// </summary>
        private XmlNode CreateCountersNode()
        {
            XmlElement root = xmlDocument.CreateElement("Counters");
            AttributeCreator(root, "total", currentResult.TestResults.Count.ToString());
            AttributeCreator(root, "executed", (currentResult.TestResults.Count - currentResult.NotRunCount).ToString());
            AttributeCreator(root, "passed", currentResult.PassedCount.ToString());
            AttributeCreator(root, "error", "0");
            AttributeCreator(root, "failed", currentResult.FailedCount.ToString());
            AttributeCreator(root, "timeout", "0");
            AttributeCreator(root, "aborted", "0");
            AttributeCreator(root, "inconclusive", "0");
            AttributeCreator(root, "passedButRunAborted", "0");
            AttributeCreator(root, "notRunnable", "0");
            AttributeCreator(root, "notExecuted", currentResult.NotRunCount.ToString());
            AttributeCreator(root, "disconnected", "0");
            AttributeCreator(root, "warning", "0");
            AttributeCreator(root, "completed", "0");
            AttributeCreator(root, "inProgress", "0");
            AttributeCreator(root, "pending", "0");
            return root;
        }

        /// <summary>
        /// Builds the GenericTest definition for one test id, with its name and storage path and
        /// empty Css and Owner attributes.
        /// </summary>
        private XmlNode CreateDefinitionEntry(string entryId, string name, string storagePath)
        {
            XmlElement root = xmlDocument.CreateElement("GenericTest");
            AttributeCreator(root, "id", entryId.ToString());
            AttributeCreator(root, "name", name);
            AttributeCreator(root, "storage", storagePath);
            XmlElement cssElement = xmlDocument.CreateElement("Css");
            AttributeCreator(cssElement, "projectStructure", string.Empty);
            AttributeCreator(cssElement, "iteration", string.Empty);
            root.AppendChild(cssElement);
            XmlElement ownersElement = xmlDocument.CreateElement("Owners");
            XmlElement ownerElement = xmlDocument.CreateElement("Owner");
            ownersElement.AppendChild(ownerElement);
            AttributeCreator(ownerElement, "name", string.Empty);
            root.AppendChild(ownersElement);
            return root;
        }

        /// <summary>
        /// Links a test definition to a list and to one execution whose id is also given to the
        /// matching GenericTestResult.
        /// </summary>
        private XmlNode CreateTestEntry(string testId, Guid testListId, Guid executionId)
        {
            XmlElement root = xmlDocument.CreateElement("TestEntry");
            AttributeCreator(root, "testId", testId.ToString());
            AttributeCreator(root, "testListId", testListId.ToString());
            AttributeCreator(root, "executionId", executionId.ToString());
            return root;
        }

        private XmlNode CreateTestListEntry(Guid testListId, string name)
        {
            XmlElement root = xmlDocument.CreateElement("TestList");
            AttributeCreator(root, "id", testListId.ToString());
            AttributeCreator(root, "name", name);
            return root;
        }

        /// <summary>
        /// Builds the GenericTestResult for one run of a test, using the execution id shared with
        /// its TestEntry and mapping the result enum to a TRX outcome.
        /// </summary>
        private XmlNode CreateResultEntry(Guid executionId, Guid testListId, TestResult testResult)
        {
            string startTime = ConvertDateTimeToSpecificString(testResult.StartTime.ToLocalTime());
            string endTime = ConvertDateTimeToSpecificString(testResult.EndTime.ToLocalTime());
            // Duration uses TimeSpan's default format, e.g. a run of 90.5 seconds gives
            // 00:01:30.5000000.
            string duration = (testResult.EndTime - testResult.StartTime).ToString();
            string result = testResult.Result.ToString();

            XmlElement root = xmlDocument.CreateElement("GenericTestResult");
            AttributeCreator(root, "executionId", executionId.ToString());
            // Test ID of the test object referenced by this result
            AttributeCreator(root, "testId", testResult.TestId);
            // Test name of the test that was executed.
            AttributeCreator(root, "testName", testResult.TestName);
            // Test ListId of the test list that will link the result. The values used in this need to be included in the TestLists section
            AttributeCreator(root, "testListId", testListId.ToString());
            // Name of the machine that wrote the result file.
            AttributeCreator(root, "computerName", Environment.MachineName);
            AttributeCreator(root, "duration", duration);
            AttributeCreator(root, "startTime", startTime);
            AttributeCreator(root, "endTime", endTime);
            // The generic test type GUID.
            AttributeCreator(root, "testType", "13cdc9d9-ddb5-4fa4-a97d-d965ccfc6d4b");
            string outcome;
            // The enum name is compared lower-cased, so Pass, Fail and NotRun map to TRX outcomes
            // and any other name is written as Error.
            switch (result.ToLower())
            {
                case "pass":
                    outcome = "Passed";
                    break;
                case "fail":
                    outcome = "Failed";
                    break;
                case "notrun":
                    outcome = "NotExecuted";
                    break;
                default:
                    outcome = "Error";
                    break;
            }
            AttributeCreator(root, "outcome", outcome);
            XmlElement output = xmlDocument.CreateElement("Output");
            root.AppendChild(output);

            // The Output element is always present; error details are added only for failed
            // results that carry an exception.
            if (testResult.Result == ResultType.Fail && testResult.FailureException != null)
            {
                AppendOutcomeError(output, testResult.FailureException.Message, testResult.FailureException.StackTrace);
            }
            return root;
        }

        /// <summary>
        /// Formats with seven fractional-second digits and the UTC offset as hh:mm, e.g. a local
        /// time of 14:05:09 in a +02:00 zone ends in T14:05:09.0000000+02:00.
        /// </summary>
        private string ConvertDateTimeToSpecificString(DateTime time)
        {
            return time.ToString(@"yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffzzz");
        }

        /// <summary>
        /// Adds ErrorInfo with Message and StackTrace children under the given Output element;
        /// InnerText escapes any markup in the texts.
        /// </summary>
        private void AppendOutcomeError(XmlElement outputElement, string messageText, string stackTraceText)
        {
            XmlElement errorInfoElement = xmlDocument.CreateElement("ErrorInfo");
            outputElement.AppendChild(errorInfoElement);
            XmlElement messageElement = xmlDocument.CreateElement("Message");
            errorInfoElement.AppendChild(messageElement);
            XmlElement stackTraceElement = xmlDocument.CreateElement("StackTrace");
            errorInfoElement.AppendChild(stackTraceElement);
            messageElement.InnerText = messageText;
            stackTraceElement.InnerText = stackTraceText;
        }

        /// <summary>
        /// Attributes are created from xmlDocument so they belong to the same document as the node
        /// they are appended to.
        /// </summary>
        private void AttributeCreator(XmlNode node, string attributeName, string value)
        {
            XmlAttribute attribute = xmlDocument.CreateAttribute(attributeName);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }

        /// <summary>
        /// Stores its arguments for the later MSTest call. Only Visual Studio 2012 is checked; when
        /// IsInstalled returns false nothing is published. Any exception from detection, path
        /// lookup or the MSTest run is replaced by an InvalidOperationException.
        /// </summary>
        public void PublishToServer(Dictionary<string, string> publishInfo, bool showReport)
        {
            this.publishInfo = publishInfo;
            this.showReport = showReport;
            try
            {
                if(VisualStudioInfo.IsInstalled(VisualStudioInfo.Version.V2012))
                {
                    PublishToVS(VisualStudioInfo.Version.V2012);
                }
            }
            catch 
            {
                throw new InvalidOperationException("VS not found!");
            }
        }

        private void PublishToVS(VisualStudioInfo.Version version)
        {
            // MSTest.exe is located from the machine-level VS110COMNTOOLS variable when set,
            // otherwise from the install folder in the registry.
            string envVar = string.Empty;
            string path = string.Empty;
            if(version == VisualStudioInfo.Version.V2012)
            {
                envVar = Environment.GetEnvironmentVariable("VS110COMNTOOLS", EnvironmentVariableTarget.Machine);
            }

            if (!string.IsNullOrEmpty(envVar))
            {
                // GetFullPath resolves the ".." so the IDE folder beside the tools folder is used.
                path = System.IO.Path.GetFullPath(System.IO.Path.Combine(envVar, @"..\IDE\MSTest.exe"));
            }
            else
            {
                string versionStr = version == VisualStudioInfo.Version.V2012 ? "11.0" : "10.0";
                // OpenSubKey returns null when the key is missing, so the chained call throws and
                // PublishToServer reports it as an InvalidOperationException.
                path = System.IO.Path.Combine(Registry.LocalMachine.OpenSubKey(VsTMKey).GetValue(versionStr).ToString(), @"Common7\IDE\MSTest.exe");
            }

            PublishViaMSTest(path);
        }

        public void PublishToServer(Dictionary<string, string> publishInfo)
        {
            PublishToServer(publishInfo, false);
        }

        /// <summary>
        /// Builds the MSTest publish arguments from publishInfo and filePath, so CreateTRX must
        /// have run first; each value goes through QuoteArgument so paths and names with spaces
        /// stay one argument.
        /// </summary>
        private string CreatePublishInfoArgs()
        {
            return "/publish:" + QuoteArgument(publishInfo[SERVER]) + " "
                + "/publishresultsfile:" + QuoteArgument(filePath) + " "
                + "/publishbuild:" + QuoteArgument(publishInfo[BUILD_ID]) + " "
                + "/teamproject:" + QuoteArgument(publishInfo[PROJECT]) + " "
                + "/platform:" + QuoteArgument(publishInfo[PLATFORM]) + " "
                + "/flavor:" + QuoteArgument(publishInfo[FLAVOR]) + " ";
        }

        /// <summary>
        /// Wraps a value in double quotes, escaping embedded quotes and the backslashes before them.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Follows Windows command-line parsing: backslashes are counted and held back, then
            // doubled plus one before a quote, doubled before the closing quote and kept as they
            // are elsewhere; null gives an empty quoted string. E.g. C:\dir\ becomes "C:\dir\\"
            // and a"b becomes "a\"b".
            if (value == null)
            {
                return "\"\"";
            }

            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(ch);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        private void PublishViaMSTest(string msTestPath)
        {
            Process process = InitiateProcess(msTestPath);

            process.Start();
            // Asynchronous reading can only begin after Start; lines then arrive on
            // ProcessOutputDataReceived.
            process.BeginOutputReadLine();

            // Polls until MSTest exits, so this call blocks for the whole publish.
            while (!process.HasExited)
            {
                process.Refresh();
            }
        }

        private Process InitiateProcess(string msTestPath)
        {
            Process p = new Process();
            // Redirecting standard output requires UseShellExecute false, and EnableRaisingEvents
            // is needed for the Exited handler to be raised.
            ProcessStartInfo info = new ProcessStartInfo(msTestPath, CreatePublishInfoArgs());
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;
            p.StartInfo = info;
            p.EnableRaisingEvents = true;
            p.OutputDataReceived += new DataReceivedEventHandler(ProcessOutputDataReceived);
            p.Exited += new EventHandler(ProcessExited);
            return p;
        }

        /// <summary>
        /// Collects the output of MSTest so it can be shown to the user once the process exits.
        /// </summary>
        private void ProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Skip the first two lines of the MSTest banner.
            if (msTestLineCounter < 2)
            {
                msTestLineCounter++;
                return;
            }
            // Lines are collected only while the process is still running; once it has exited,
            // asynchronous reading is cancelled.
            Process p = (Process)sender;
            if (!p.HasExited)
            {
                msTestMessages += e.Data + "\n";
            }
            else
            {
                p.CancelOutputRead();
            }
        }

        private void ProcessExited(object sender, EventArgs e)
        {
            //MSTest -publish always creates a result file, even if -publishresultsfile is set. Delete result file to prevent clutter.
            if(File.Exists(filePath)) 
                File.Delete(filePath);
            // The collected output is shown only when PublishToServer was called with showReport
            // true.
            if (showReport)
            {
                MessageBoxes.ShowDialog(msTestMessages, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
