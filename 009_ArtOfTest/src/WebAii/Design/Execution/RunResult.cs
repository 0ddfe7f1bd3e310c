using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Storage;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The result of one run: a test, or the tests of a test list, each with its TestResult. GenerateResultSummary
    /// counts the passed, failed and not run tests and words the summary; SaveToResultFile writes the run to the
    /// Results folder as a .aiiresult file (JSON), which FileHandler&lt;RunResult&gt; reads back.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class RunResult : IDataTransport
    {
        public const string ResultsFolderName = "Results";
        public const string ResultFileExtension = ".aiiresult";

        private List<TestResult> testResults = new List<TestResult>();
        private string fileName;

        public RunResult()
        {
            StartTime = DateTime.UtcNow;
        }

        public RunResult(string name)
            : this()
        {
            Name = name;
        }

        /// <summary>
        /// A run as the scheduling database gives it back: its name, times, data collectors' values and test results.
        /// </summary>
        public RunResult(string name, DateTime startTime, DateTime endTime, Dictionary<string, string> dataCollectors, List<TestResult> testResults)
            : this(name)
        {
            StartTime = startTime;
            EndTime = endTime;
            DataCollectors = dataCollectors;
            TestResults = testResults;
        }

        /// <summary>
        /// The values the run's data collectors gave, by key (the scheduling database keeps them with the run).
        /// </summary>
        public Dictionary<string, string> DataCollectors { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The name of the test or test list that ran.
        /// </summary>
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// The name of the result file, without the folder (the run's Name when not given).
        /// </summary>
        [JsonProperty]
        public string FileName
        {
            get { return string.IsNullOrEmpty(fileName) ? Name : fileName; }
            set { fileName = value; }
        }

        [JsonProperty]
        public Guid Id { get; set; }

        [JsonProperty]
        public DateTime StartTime { get; set; }

        [JsonProperty]
        public DateTime EndTime { get; set; }

        [JsonProperty]
        public List<TestResult> TestResults
        {
            get { return testResults; }
            private set { testResults = value ?? new List<TestResult>(); }
        }

        [JsonProperty]
        public int PassedCount { get; private set; }

        [JsonProperty]
        public int FailedCount { get; private set; }

        [JsonProperty]
        public int NotRunCount { get; private set; }

        /// <summary>
        /// Whether no test of the run failed (as GenerateResultSummary found).
        /// </summary>
        [JsonProperty]
        public bool PassedResult { get; set; }

        [JsonProperty]
        public string Summary { get; private set; }

        /// <summary>
        /// The test list that ran (empty for a single test).
        /// </summary>
        [JsonProperty]
        public Guid TestListId { get; set; }

        /// <summary>
        /// The test list result this run belongs to, when a test list's run was dispatched to several machines or kept
        /// in the results storage (empty otherwise).
        /// </summary>
        [JsonProperty]
        public Guid DispatchGroupId { get; set; }

        [JsonProperty]
        public bool IsManual { get; set; }

        /// <summary>
        /// Whether the run re-ran the failed tests of an earlier run.
        /// </summary>
        [JsonProperty]
        public bool IsRerun { get; set; }

        [JsonProperty]
        public bool HasWarnings { get; set; }

        /// <summary>
        /// Whether the run finished (a test list result still running on its machines is not complete).
        /// </summary>
        [JsonProperty]
        public bool IsComplete { get; set; }

        /// <summary>
        /// The names of the machines the run was dispatched to.
        /// </summary>
        [JsonProperty]
        public List<string> MachinesAssigned { get; set; }

        /// <summary>
        /// The messages of the test list's run (what its machines reported beside the tests' results).
        /// </summary>
        [JsonProperty]
        public List<string> Messages { get; set; }

        /// <summary>
        /// The machine the run ran on (for a run dispatched to several machines, one named after them all).
        /// </summary>
        [JsonProperty]
        public Scheduling.Machine Machine { get; set; }

        /// <summary>
        /// Where the results storage keeps the run (a cloud document's id, or the local result's id or folder); not saved.
        /// </summary>
        public string ResultsPath { get; set; }

        /// <summary>
        /// Whether the run was read from the cloud results storage; not saved.
        /// </summary>
        public bool IsCloudResult { get; set; }

        /// <summary>
        /// Whether the whole run (with its steps) was downloaded and is kept in memory; not saved.
        /// </summary>
        public bool IsCached { get; set; }

        /// <summary>
        /// The name the run is kept under (the root of its stored form; a published test result file names its
        /// deployment root after it).
        /// </summary>
        public string RootName => "RunResult";

        /// <summary>
        /// The machines the run was dispatched to, as one comma-separated list (empty when none).
        /// </summary>
        public string GetCombinedMachineAssignmentList()
        {
            return MachinesAssigned == null ? string.Empty : string.Join(", ", MachinesAssigned);
        }

        /// <summary>
        /// Counts the tests by their result and words the summary, for example "3/4 passed, 1 failed, 0 not run".
        /// </summary>
        public void GenerateResultSummary()
        {
            PassedCount = testResults.Count(r => r.Result == ResultType.Pass);
            FailedCount = testResults.Count(r => r.Result == ResultType.Fail);
            NotRunCount = testResults.Count(r => r.Result == ResultType.NotRun);
            PassedResult = FailedCount == 0;
            Summary = string.Format("{0}/{1} passed, {2} failed, {3} not run", PassedCount, testResults.Count, FailedCount, NotRunCount);
        }

        /// <summary>
        /// Replaces the generated summary, for a run whose summary must tell more (an error that stopped it).
        /// </summary>
        public void SetExplicitSummary(string summary)
        {
            Summary = summary;
        }

        /// <summary>
        /// Writes the run to [path]\Results\[FileName].aiiresult (JSON) and returns the file written for each format.
        /// With appendTime the end time is added to the file name, so runs saved to one folder do not overwrite each
        /// other; the name then becomes the run's FileName.
        /// </summary>
        public Dictionary<FileFormat, string> SaveToResultFile(string path, bool appendTime)
        {
            string fileName = string.IsNullOrEmpty(FileName) ? Name : FileName;
            if (fileName.EndsWith(ResultFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                fileName = fileName.Substring(0, fileName.Length - ResultFileExtension.Length);
            }

            if (appendTime)
            {
                fileName = string.Format("{0} {1:yyyy-MM-dd HH-mm-ss}", fileName, EndTime.ToLocalTime());
            }

            FileName = fileName;
            string folder = Path.Combine(path, ResultsFolderName);
            Directory.CreateDirectory(folder);
            string saved = new FileHandler<RunResult>().SaveToDisk(Path.Combine(folder, fileName + ResultFileExtension), this);
            if (saved == null)
            {
                throw new IOException(string.Format("Unable to save the result file of '{0}' to '{1}'.", Name, folder));
            }

            return new Dictionary<FileFormat, string> { { FileFormat.Json, saved } };
        }

        /// <summary>
        /// Saves the run as SaveToResultFile(path, appendTime) does. The result is kept as JSON only: the HTML page, the
        /// execution summary and other export formats are not written by this model (the returned map names the JSON
        /// file alone).
        /// </summary>
        public Dictionary<FileFormat, string> SaveToResultFile(string path, bool appendTime, bool saveHtmlFile, bool saveExecutionSummary, params FileFormat[] exportFormat)
        {
            return SaveToResultFile(path, appendTime);
        }

        public Dictionary<FileFormat, string> SaveToResultFile(string path, bool appendTime, bool saveHtmlFile, bool saveExecutionSummary, IEnumerable<FileFormat> exportFormat)
        {
            return SaveToResultFile(path, appendTime);
        }

        /// <summary>
        /// Deletes the failure resources of a result (the DOM and image files of its failed steps, kept in the folder
        /// named after the result file, next to it). False, with the error, when they could not be deleted.
        /// </summary>
        public static bool DeleteResources(string resultFilePath, out string error)
        {
            error = string.Empty;
            string resourceFolder = Path.Combine(Path.GetDirectoryName(resultFilePath), Path.GetFileNameWithoutExtension(resultFilePath));
            try
            {
                if (Directory.Exists(resourceFolder))
                {
                    Directory.Delete(resourceFolder, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Lets go of what the tests' step results hold of the stored document.
        /// </summary>
        internal void Release()
        {
            foreach (TestResult result in testResults)
            {
                result.Release();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The tests' results do not keep their run; a read run gives it back to them.
            foreach (TestResult result in testResults)
            {
                result.Parent = this;
            }
        }
    }
}
