using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// A code file brought into the project: where it comes from and where in the project it goes.
    /// </summary>
    public class ImportCodeFileArgs : EventArgs
    {
        public string FromPath
        {
            get;
            private set;
        }
        public string ToPath
        {
            get;
            private set;
        }

        public ImportCodeFileArgs(string fromPath, string toPath)
        {
            FromPath = fromPath;
            ToPath = toPath;
        }
    }
}
