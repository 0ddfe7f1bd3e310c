// Stands in for Microsoft.TeamFoundation.Build.Client of the team server client. The build server
// keeps its state in the project collection folder:
//   <collection>/<TeamProject>/<Definition>/          a build definition
//   <collection>/<TeamProject>/<Definition>/queue/    one file per queued request (priority, then process parameters)
//   <collection>/agents.txt                           the controller's agents: "name<TAB>uri of the build it is reserved for"
using System;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.Build.Client
{
    public enum QueuePriority
    {
        Low,
        BelowNormal,
        Normal,
        AboveNormal,
        High
    }

    public interface IBuildServer
    {
        IBuildDefinitionSpec CreateBuildDefinitionSpec(string teamProject, string definitionName);

        IBuildDefinitionQueryResult QueryBuildDefinitions(IBuildDefinitionSpec spec);

        void QueueBuild(IBuildRequest request);

        IBuildDetail GetAllBuildDetails(Uri buildUri);
    }

    public interface IBuildDefinitionSpec
    {
        string TeamProject { get; }

        string Name { get; }
    }

    public interface IBuildDefinitionQueryResult
    {
        IBuildDefinition[] Definitions { get; }
    }

    public interface IBuildDefinition
    {
        IBuildRequest CreateBuildRequest();
    }

    public interface IBuildRequest
    {
        QueuePriority Priority { get; set; }

        string ProcessParameters { get; set; }
    }

    public interface IBuildDetail
    {
        Uri Uri { get; }

        IBuildController BuildController { get; }
    }

    public interface IBuildController
    {
        IBuildAgent[] Agents { get; }
    }

    public interface IBuildAgent
    {
        string Name { get; }

        Uri ReservedForBuild { get; }
    }

    internal sealed class FolderBuildServer : IBuildServer
    {
        private readonly string folder;

        public FolderBuildServer(string folder)
        {
            this.folder = folder;
        }

        public IBuildDefinitionSpec CreateBuildDefinitionSpec(string teamProject, string definitionName)
        {
            return new Spec { TeamProject = teamProject, Name = definitionName };
        }

        public IBuildDefinitionQueryResult QueryBuildDefinitions(IBuildDefinitionSpec spec)
        {
            string definitionFolder = Path.Combine(this.folder, spec.TeamProject, spec.Name);
            var definitions = Directory.Exists(definitionFolder)
                ? new IBuildDefinition[] { new Definition { Folder = definitionFolder } }
                : new IBuildDefinition[0];
            return new QueryResult { Definitions = definitions };
        }

        public void QueueBuild(IBuildRequest request)
        {
            var queued = (Request)request;
            string queueFolder = Path.Combine(queued.Definition.Folder, "queue");
            Directory.CreateDirectory(queueFolder);
            int number = Directory.GetFiles(queueFolder).Length + 1;
            File.WriteAllText(Path.Combine(queueFolder, number + ".txt"),
                queued.Priority + Environment.NewLine + queued.ProcessParameters);
        }

        public IBuildDetail GetAllBuildDetails(Uri buildUri)
        {
            string agentsFile = Path.Combine(this.folder, "agents.txt");
            var agents = File.Exists(agentsFile)
                ? File.ReadAllLines(agentsFile)
                      .Where(line => line.Length > 0)
                      .Select(line => line.Split('\t'))
                      .Select(parts => (IBuildAgent)new Agent
                      {
                          Name = parts[0],
                          ReservedForBuild = parts.Length > 1 && parts[1].Length > 0 ? new Uri(parts[1]) : null
                      })
                      .ToArray()
                : new IBuildAgent[0];
            return new Detail { Uri = buildUri, BuildController = new Controller { Agents = agents } };
        }

        private sealed class Spec : IBuildDefinitionSpec
        {
            public string TeamProject { get; set; }

            public string Name { get; set; }
        }

        private sealed class QueryResult : IBuildDefinitionQueryResult
        {
            public IBuildDefinition[] Definitions { get; set; }
        }

        private sealed class Definition : IBuildDefinition
        {
            public string Folder { get; set; }

            public IBuildRequest CreateBuildRequest()
            {
                return new Request { Definition = this, Priority = QueuePriority.Normal, ProcessParameters = string.Empty };
            }
        }

        private sealed class Request : IBuildRequest
        {
            public Definition Definition { get; set; }

            public QueuePriority Priority { get; set; }

            public string ProcessParameters { get; set; }
        }

        private sealed class Detail : IBuildDetail
        {
            public Uri Uri { get; set; }

            public IBuildController BuildController { get; set; }
        }

        private sealed class Controller : IBuildController
        {
            public IBuildAgent[] Agents { get; set; }
        }

        private sealed class Agent : IBuildAgent
        {
            public string Name { get; set; }

            public Uri ReservedForBuild { get; set; }
        }
    }
}
