// Stands in for Microsoft.TeamFoundation.Build.Client (2008 build client) as far as the plug-in's
// build status views read it. Build servers come from a team server, which can't be had here.
using System;
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.Build.Client
{
    public enum BuildStatus
    {
        None,
        InProgress,
        Succeeded,
        PartiallySucceeded,
        Failed,
        Stopped,
        NotStarted
    }

    public enum BuildStepStatus
    {
        Unknown,
        Succeeded,
        Failed
    }

    public interface IBuildServer
    {
        IBuildDefinition[] QueryBuildDefinitions(string teamProject);
    }

    public interface IBuildDefinition
    {
        string Name { get; }

        IBuildDetail[] QueryBuilds();
    }

    public interface IBuildDetail
    {
        string BuildNumber { get; }

        string Quality { get; }

        string RequestedBy { get; }

        DateTime FinishTime { get; }

        BuildStatus Status { get; }
    }

    public interface IConfigurationSummary
    {
        int Id { get; }

        string FullName { get; }

        string Flavor { get; }

        string Platform { get; }

        List<ITestSummary> TestSummaries { get; }
    }

    public interface ITestSummary
    {
        int Id { get; }

        string Name { get; }

        bool RunPassed { get; }

        string RunUser { get; }

        int TestsFailed { get; }

        int TestsPassed { get; }

        int TestsTotal { get; }
    }

    public interface IBuildStep
    {
        int Id { get; }

        string Name { get; }

        DateTime StartTime { get; }

        DateTime FinishTime { get; }

        BuildStepStatus Status { get; }

        string Message { get; }
    }

    public interface IBuildInformationSource
    {
        List<IConfigurationSummary> ConfigurationSummaries { get; }

        List<IBuildStep> BuildSteps { get; }
    }

    /// <summary>Reads the configuration summaries and build steps a build detail carries.</summary>
    public static class InformationNodeConverters
    {
        public static List<IConfigurationSummary> GetConfigurationSummaries(IBuildDetail build)
        {
            var source = build as IBuildInformationSource;
            return source != null ? source.ConfigurationSummaries : new List<IConfigurationSummary>();
        }

        public static List<IBuildStep> GetBuildSteps(IBuildDetail build)
        {
            var source = build as IBuildInformationSource;
            return source != null ? source.BuildSteps : new List<IBuildStep>();
        }
    }
}
