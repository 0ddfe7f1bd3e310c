/*
 * Queues one Team Foundation build for each item in BuildDefinitions, where each item is named
 * "TeamProject\Definition", on the collection formed from TfsUrl and ProjectCollection. Execute
 * first finds the agent running the build at BuildUri and stores its name in buildAgent, failing
 * if there is none. It then checks the format of every item and queues only when no error has been
 * logged. Each request gets AboveNormal priority, the item's BuildArguments metadata as MSBuild
 * arguments and, when RunOnSameAgent is set, the stored agent name. A failure on one item is
 * logged as an error and the loop goes on, so later items are still tried but the task returns
 * false.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.TeamFoundation.Build.Client;
using Microsoft.TeamFoundation.Build.Workflow;
using Microsoft.TeamFoundation.Client;

namespace Telerik.BuildTasks
{
    public class ScheduleBuild : Task
    {
        private const string MSBuildArgumentsParameterKey = "MSBuildArguments";
        private const string AgentSettingsParameterKey = "AgentSettings";
        private const string DefaultProjectCollection = "defaultcollection";
        /// <summary>
        /// Requires word characters, then a backslash, then anything: "Proj\Def" passes, while
        /// "Proj" or "\Def" fail.
        /// </summary>
        private const string BuildDefinitionNameValidationExpression = @"^\w+\\.*$";
        /// <summary>
        /// Set once by Execute from GetCurrentBuildAgent and read later by AddAgentSettings and the
        /// log messages.
        /// </summary>
        private string buildAgent;

        [Required]
        public string TfsUrl { get; set; }

        public string ProjectCollection { get; set; }

        [Required]
        public ITaskItem[] BuildDefinitions { get; set; }

        [Required]
        public string BuildUri { get; set; }

        public bool RunOnSameAgent { get; set; }

        public int WaitAfterQueue { get; set; }

        private string BuildAgent
        {
            get
            {
                return this.buildAgent;
            }

            set
            {
                this.buildAgent = value;
            }
        }

        private string GetTeamProjectFromInput(ITaskItem buildDefinitionItem)
        {
            // Relies on the format already checked by ValidateBuildDefinitionItems, so index 0 is
            // the text before the first backslash.
            return buildDefinitionItem.ItemSpec.Split('\\')[0];
        }

        private string GetBuildDefinitionFromInput(ITaskItem buildDefinitionItem)
        {
            // Takes only the segment after the first backslash, so "Proj\A\B" yields "A".
            return buildDefinitionItem.ItemSpec.Split('\\')[1];
        }

        private void ValidateBuildDefinitionItems()
        {
            foreach (var buildDefinition in this.BuildDefinitions)
            {
                // Logs every badly formatted item instead of stopping at the first one; Execute
                // then sees HasLoggedErrors and queues nothing.
                if (!Regex.IsMatch(buildDefinition.ItemSpec, BuildDefinitionNameValidationExpression))
                {
                    this.LogBuildDefinitionFormatError(buildDefinition);
                }
            }
        }

        private Uri GetProjectCollectionUri()
        {
            // Defaults to limit TfsUrl usage and avoid supplying arguments for a default usage.
            if (string.IsNullOrEmpty(this.ProjectCollection))
            {
                // TfsUrl and the collection name are joined with a single "/" and no other
                // normalisation.
                return new Uri(this.TfsUrl + "/" + DefaultProjectCollection);
            }

            return new Uri(this.TfsUrl + "/" + this.ProjectCollection);
        }

        /// <summary>
        /// Opens the collection and asks it for its build service; this happens again on every
        /// call, including once per queued item.
        /// </summary>
        private IBuildServer GetBuildServer()
        {
            var projectCollectionUri = this.GetProjectCollectionUri();
            var projectCollection = TfsTeamProjectCollectionFactory.GetTeamProjectCollection(projectCollectionUri);

            return (IBuildServer)projectCollection.GetService(typeof(IBuildServer));
        }

        private static IBuildDefinition GetBuildDefinition(string teamProject,
            string buildDefinitionName,
            IBuildServer buildServer)
        {
            IBuildDefinitionSpec buildDefinitionSpec = buildServer.CreateBuildDefinitionSpec(teamProject, buildDefinitionName);

            var queryResult = buildServer.QueryBuildDefinitions(buildDefinitionSpec);
            
            // Returns null when no definition matches the team project and name.
            return queryResult.Definitions.FirstOrDefault();
        }

        private void AddBuildToQueue(ITaskItem buildDefinitionItem, IBuildServer buildServer)
        {
            var teamProject = this.GetTeamProjectFromInput(buildDefinitionItem);
            var buildName = this.GetBuildDefinitionFromInput(buildDefinitionItem);
            var buildDefinition = GetBuildDefinition(teamProject, buildName, buildServer);

            // With a null definition this call throws, and TryQueueBuilds logs that as a failure
            // for this item.
            var buildRequest = buildDefinition.CreateBuildRequest();

            buildRequest.Priority = QueuePriority.AboveNormal;

            var buildArguments = buildDefinitionItem.GetMetadata("BuildArguments");
            if (!string.IsNullOrEmpty(buildArguments))
            {
                // The agent settings below are added to the parameters set here, so these build
                // arguments are kept when RunOnSameAgent is set.
                this.AddParametersToBuildRequest(buildRequest, buildDefinitionItem.GetMetadata("BuildArguments"));
            }

            // Applied after the arguments step, because that step replaces ProcessParameters with
            // a fresh set.
            if (this.RunOnSameAgent)
            {
                this.AddBuildAgentSettingsToBuildRequest(buildRequest);
            }

            buildServer.QueueBuild(buildRequest);
        }

        private void AddBuildAgentSettingsToBuildRequest(IBuildRequest buildRequest)
        {
            // Starts from the request's existing parameters so earlier settings are kept.
            var processParameters = WorkflowHelpers.DeserializeProcessParameters(buildRequest.ProcessParameters);
            this.AddAgentSettings(processParameters);

            buildRequest.ProcessParameters = WorkflowHelpers.SerializeProcessParameters(processParameters);
        }

        private void AddParametersToBuildRequest(IBuildRequest buildRequest, string buildArguments)
        {
            var processParameters = WorkflowHelpers.DeserializeProcessParameters(string.Empty);
            this.AddMsBuildArgumentsSettings(processParameters, buildArguments);

            buildRequest.ProcessParameters = WorkflowHelpers.SerializeProcessParameters(processParameters);
        }

        private void AddMsBuildArgumentsSettings(System.Collections.Generic.IDictionary<string, object> processParameters, string buildArguments)
        {
            // Add throws on a duplicate key; the dictionary is always fresh and empty here, so
            // that does not happen.
            processParameters.Add(MSBuildArgumentsParameterKey, buildArguments);
        }

        private void AddAgentSettings(System.Collections.Generic.IDictionary<string, object> processParameters)
        {
            // A blank agent name adds nothing, leaving the agent choice to the definition's own
            // settings.
            if (!string.IsNullOrWhiteSpace(this.BuildAgent))
            {
                var agentSettings = new Microsoft.TeamFoundation.Build.Workflow.Activities.AgentSettings();
                agentSettings.Name = this.BuildAgent;
                // Uses the indexer so that any AgentSettings already present in the parameters is
                // replaced, not duplicated.
                processParameters[AgentSettingsParameterKey] = agentSettings;
            }
        }

        private void QueueBuild(ITaskItem buildDefinitionItem)
        {
            var buildServer = this.GetBuildServer();
            this.AddBuildToQueue(buildDefinitionItem, buildServer);
        }

        private void TryQueueBuilds()
        {
            // Items are queued one by one in the given order, so WaitAfterQueue spaces the
            // requests apart in time.
            foreach (var buildDefinition in this.BuildDefinitions)
            {
                try
                {
                    this.LogScheduleStart(buildDefinition);
                    this.QueueBuild(buildDefinition);
                    this.LogBuildScheduled(buildDefinition);

                    if (this.WaitAfterQueue > 0)
                    {
                        this.LogWait();
                        // WaitAfterQueue is in milliseconds; a zero or negative value skips the
                        // pause.
                        Thread.Sleep(this.WaitAfterQueue);
                    }
                }
                catch (Exception ex)
                {
                    // Catching here keeps one failing item from stopping the rest, but the error
                    // it logs still makes Execute return false.
                    this.LogScheduleFailed(buildDefinition, ex);
                }
            }
        }

        public override bool Execute()
        {
            // Resolved even when RunOnSameAgent is false, so the task needs access to the current
            // build and fails if it has no reserved agent.
            this.BuildAgent = this.GetCurrentBuildAgent();
            if (this.BuildAgent == null)
            {
                this.Log.LogError(string.Format("Could not resolve the current build agent!"));
                return false;
            }

            this.ValidateBuildDefinitionItems();

            if (!this.Log.HasLoggedErrors)
            {
                this.TryQueueBuilds();
            }

            // Also covers errors logged by LogScheduleFailed during queueing, not only format
            // errors.
            return !this.Log.HasLoggedErrors;
        }

        private string GetCurrentBuildAgent()
        {
            IBuildServer buildServer = this.GetBuildServer();
            var buildDetails = buildServer.GetAllBuildDetails(new Uri(this.BuildUri));
            // Goes through every agent of the controller that runs the current build and picks the
            // one reserved for that build's Uri; static Equals also handles a null
            // ReservedForBuild.
            foreach (var buildAgent in buildDetails.BuildController.Agents)
            {
                if (Equals(buildAgent.ReservedForBuild, buildDetails.Uri))
                {
                    return buildAgent.Name;
                }
            }

            return null;
        }

        private void LogScheduleStart(ITaskItem buildDefinition)
        {
            this.Log.LogMessage(MessageImportance.Normal,
                string.Format("Scheduling {0} on {1} ({2})",
                    buildDefinition.ItemSpec,
                    this.BuildAgent,
                    this.TfsUrl));
        }

        private void LogBuildScheduled(ITaskItem buildDefinitionItem)
        {
            var arguments = buildDefinitionItem.GetMetadata("BuildArguments");

            this.Log.LogMessage(MessageImportance.High, string.Format("Build {0} scheduled! # Build Arguments: {1}",
                buildDefinitionItem.ItemSpec,
                arguments));
        }

        private void LogWait()
        {
            if (this.WaitAfterQueue > 0)
            {
                this.Log.LogMessage(MessageImportance.Normal, string.Format("Waiting for {0} milliseconds...", this.WaitAfterQueue.ToString()));
            }
        }

        private void LogScheduleFailed(ITaskItem buildDefinitionItem, Exception ex)
        {
            this.Log.LogMessage(MessageImportance.High,
                string.Format("Build {0} NOT scheduled!", buildDefinitionItem.ItemSpec));
            // Logs the exception as an error with its stack trace, which marks the task as failed.
            this.Log.LogErrorFromException(ex, true, true, null);
        }

        private void LogBuildDefinitionFormatError(ITaskItem buildDefinition)
        {
            this.Log.LogError(
                string.Format("Build definition ({0}) is not in the correct format", buildDefinition.ItemSpec));
        }
    }
}
