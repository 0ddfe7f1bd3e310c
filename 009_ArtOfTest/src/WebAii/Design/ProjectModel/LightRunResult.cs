using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// What the results folder keeps of one run result without holding the run itself: its id, name, times, outcome
    /// and test counts, and where it came from (a .aiiresult file, or a run loaded from a test list's results or
    /// from the cloud). The run is read from its file when it is asked for.
    /// </summary>
    public class LightRunResult
    {
        private RunResult runResult;

        /// <summary>
        /// A result file: its header is read now, the run is let go.
        /// </summary>
        public LightRunResult(string filePath)
        {
            FilePath = filePath;
            Name = Path.GetFileNameWithoutExtension(filePath);
            RunResult run = Read();
            if (run != null)
            {
                TakeHeader(run);
            }
        }

        public LightRunResult(RunResult runResult)
        {
            RunResult = runResult;
        }

        /// <summary>
        /// The result file; null for a run that was not read from a file.
        /// </summary>
        public string FilePath { get; private set; }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public DateTime StartTime { get; private set; }

        public DateTime EndTime { get; private set; }

        public bool IsPassed { get; private set; }

        /// <summary>
        /// The number of tests in the run (none while a cloud run's tests are not downloaded).
        /// </summary>
        public int AllCount { get; private set; }

        public bool IsCloudResult { get; set; }

        public bool IsRunResultLoaded
        {
            get { return runResult != null; }
        }

        /// <summary>
        /// Whether the tests' results are held (Initialize with loadTestResultsData).
        /// </summary>
        public bool IsTestResultsDataLoaded { get; private set; }

        /// <summary>
        /// The run; one read from a file is read again when it is not held.
        /// </summary>
        public RunResult RunResult
        {
            get
            {
                if (runResult == null && !string.IsNullOrEmpty(FilePath))
                {
                    LoadRunResult();
                }

                return runResult;
            }
            set
            {
                runResult = value;
                if (value != null)
                {
                    TakeHeader(value);
                    IsCloudResult = value.IsCloudResult;
                }
            }
        }

        public void Initialize(bool loadTestResultsData)
        {
            Initialize(loadTestResultsData, null);
        }

        /// <summary>
        /// Takes the downloaded run when there is one; else, to load the tests' results, reads the run from its file.
        /// </summary>
        public void Initialize(bool loadTestResultsData, RunResult downloaded)
        {
            if (downloaded != null)
            {
                RunResult = downloaded;
            }
            else if (loadTestResultsData && runResult == null && !string.IsNullOrEmpty(FilePath))
            {
                LoadRunResult();
            }

            IsTestResultsDataLoaded = loadTestResultsData && runResult != null;
        }

        /// <summary>
        /// Reads the run from the result file.
        /// </summary>
        public void LoadRunResult()
        {
            RunResult run = Read();
            if (run != null)
            {
                // The whole run is held now, as a downloaded one is (the build server's export asks for it).
                run.IsCached = true;
                runResult = run;
                TakeHeader(run);
            }
        }

        private RunResult Read()
        {
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                return null;
            }

            return new FileHandler<RunResult>().LoadFromDisk(FilePath);
        }

        private void TakeHeader(RunResult run)
        {
            Id = run.Id;
            Name = run.Name ?? Name;
            StartTime = run.StartTime;
            EndTime = run.EndTime;
            IsPassed = run.PassedResult;
            AllCount = run.TestResults.Count;
        }
    }
}
