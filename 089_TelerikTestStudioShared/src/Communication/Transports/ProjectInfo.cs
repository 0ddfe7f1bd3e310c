using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The project of a scheduled job: where it is, the scheduling server it was scheduled on and, for a project
    /// under source control, whether the run takes the source-control version and where that is.
    /// </summary>
    public class ProjectInfo
    {
        public Guid ProjectId { get; set; }

        /// <summary>
        /// The project's folder.
        /// </summary>
        public string ProjectSourceLocation { get; set; }

        public string SchedulingServerUri { get; set; }

        public bool UseSourceControlVersion { get; set; }

        public string SourceControlServerAddress { get; set; }

        public string ProjectRemotePath { get; set; }
    }
}
