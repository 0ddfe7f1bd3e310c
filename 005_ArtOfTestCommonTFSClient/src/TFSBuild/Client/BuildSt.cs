/*
 * Adapts a Team Foundation build step to the ArtOfTest build-step interface. Each property reads
 * the wrapped step when it is accessed, and Status gives the name of the step's status enum
 * member.
 */
using System;
using ABuild = ArtOfTest.Common.SourceControl.Build.Client;



namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    using TFSBuild = Microsoft.TeamFoundation.Build.Client;
    public class BuildSt : ABuild.IBuildSt
    {
        TFSBuild.IBuildStep buildStep;

        /// <summary>
        /// The step is stored as given, so a null step only fails later, when a property is read.
        /// </summary>
        public BuildSt(TFSBuild.IBuildStep step)
        {
            this.buildStep = step;
        }

        public int Id
        {
            get { return buildStep.Id; }
        }

        public string Name
        {
            get { return buildStep.Name; }
        }

        public DateTime StartTime
        {
            get { return buildStep.StartTime; }
        }

        public DateTime FinishTime
        {
            get { return buildStep.FinishTime; }
        }

        public string Status
        {
            get { return (buildStep.Status.ToString()); }
        }

        public string Message
        {
            get { return buildStep.Message; }
        }
    }
}
