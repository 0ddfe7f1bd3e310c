/*
 * Records the outcome for one project file. A null or empty Error means it passed. Any other Error
 * text marks it broken and serves as the grouping heading in the report.
 */
namespace ValidateTargetPlatform
{
    internal class ProjectInfo
    {
        public string ProjectFileName { get; private set; }

        public string Error { get; set; }

        public bool IsSilverlightProject { get; private set; }
        
    
        /// <summary>
        /// The optional comment becomes the initial Error, so passing one creates an already-broken
        /// result.
        /// </summary>
        public ProjectInfo(string projectFileName, bool isSilverlightProject, string comment = null)
        {
            ProjectFileName = projectFileName;
            Error = comment;
            IsSilverlightProject = isSilverlightProject;
        }

        public bool IsBroken()
        {
            return !string.IsNullOrEmpty(Error);
        }


    }
}
