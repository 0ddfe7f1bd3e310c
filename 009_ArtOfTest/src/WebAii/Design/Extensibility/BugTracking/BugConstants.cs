namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Contains constant values
    /// </summary>
    public class BugConstants
    {
        /// <summary>
        /// The system name for the TFS system.
        /// </summary>
        public const string TFS_SYSTEM_NAME = "Team Foundation Server";
        /// <summary>
        /// The systems name for the JIRA system.
        /// </summary>
        public const string JIRA_SYSTEM_NAME = "JIRA Server";

        /// <summary>
        /// TFS project name
        /// </summary>
        public const string TFS_PROJECT_NAME = "ProjectName";

        /// <summary>
        /// TFS server name
        /// </summary>
        public const string TFS_SERVER_NAME = "ServerName";

        /// <summary>
        /// TFS collection name
        /// </summary>
        public const string TFS_COLLECTION_NAME = "CollectionName";

        /// <summary>
        /// TFS use integrated security
        /// </summary>
        public const string TFS_USE_INTERGRATED_SECURITY = "UseIntergratedSecurity";
    }
}
