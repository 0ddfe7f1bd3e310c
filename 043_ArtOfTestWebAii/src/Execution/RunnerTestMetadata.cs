/*
 * Plain data holder for one test run: paths for the test, project, output, result file, settings
 * and performance results, plus a remote storage address and a rerun flag.
 */
using System;
using ArtOfTest.WebAii.Execution.Interfaces;

namespace ArtOfTest.WebAii.Execution
{
    public class RunnerTestMetadata : IRunnerTestMetadata
    {
        public RunnerTestMetadata()
        {
        }

        public string TestPath { get; set; }

        public string ProjectPath { get; set; }

        public string OutputPath { get; set; }

        public string ResultFilename { get; set; }

        public string SettingsPath { get; set; }

        public string PerformanceResultsPath { get; set; }

        public Uri RemoteStorageUri { get; set; }

        public bool Rerun { get; set; }
    }
}
