/*
 * Describes one test run for a runner: where the test, project and settings live, where output,
 * results and performance data go, an optional remote storage location, and whether the run is a
 * rerun.
 */
using System;

namespace ArtOfTest.WebAii.Execution.Interfaces
{
    public interface IRunnerTestMetadata
    {
        string TestPath { get; set; }

        string ProjectPath { get; set; }

        string OutputPath { get; set; }

        string ResultFilename { get; set; }

        string SettingsPath { get; set; }

        string PerformanceResultsPath { get; set; }

        Uri RemoteStorageUri { get; set; }

        bool Rerun { get; set; }
    }
}
