/*
 * Holds one checked reference: its project path, the reference text used in the report, and a
 * failure note.
 */
namespace ValidateHintPaths
{
    public class AssemblyReference
    {
        public string ProjectFileName { get; set; }
        public string AssemblyReferenceLine { get; set; }
        public string Comment { get; set; }

        public AssemblyReference(string projectFileName, string assemblyReferenceLine, string comment)
        {
            ProjectFileName = projectFileName;
            AssemblyReferenceLine = assemblyReferenceLine;
            Comment = comment;
        }

        /// <summary>
        /// A reference counts as broken exactly when a failure note was set.
        /// </summary>
        public bool IsBroken()
        {
            return !string.IsNullOrEmpty(Comment);
        }
    }
}
