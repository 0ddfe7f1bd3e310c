using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A folder of the project as the light tests provider lists it: its path, the folder it sits in and the
    /// tests and folders it holds.
    /// </summary>
    public class LightFolder : LightProjectElement
    {
        private readonly List<LightProjectElement> children = new List<LightProjectElement>();

        public LightFolder(string providerKey, string folderPath, string projectRootPath)
            : base(providerKey)
        {
            this.ProjectRootPath = projectRootPath;
            this.Path = folderPath;
            this.FriendlyName = System.IO.Path.GetFileName(folderPath.TrimEnd('\\', '/'));
        }

        /// <summary>
        /// The tests and folders directly in this folder.
        /// </summary>
        public IList<LightProjectElement> Children
        {
            get { return children; }
        }

        /// <summary>
        /// The path of the folder this one sits in (the project folder has its own parent's path).
        /// </summary>
        public string ParentFolderPath
        {
            get { return System.IO.Path.GetDirectoryName(this.Path.TrimEnd('\\', '/')); }
        }

        public override string RelativePath
        {
            get
            {
                // Measured like a test's: the project root is cut from the front, "" for the project folder.
                return this.Path.Replace(this.ProjectRootPath, string.Empty).TrimStart(new[] { '\\' });
            }
        }
    }
}
