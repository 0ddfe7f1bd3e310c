namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// The project of a scheduled job.
    /// </summary>
    public class ProjectInfo
    {
        /// <summary>
        /// The project's folder.
        /// </summary>
        public string ProjectSourceLocation { get; set; }
    }
}
