/*
 * Models one code file in a project by its absolute path and project root. It derives a
 * root-relative path, reads the file's text from disk, and raises events when its dirty or
 * in-development flags change. IsDirty notifies listeners only on an actual change, while
 * InDevelopment notifies on every assignment.
 */
using System;
using System.IO;
namespace ArtOfTest.WebAii.Design.ProjectModel
{
    public sealed class LightCodeFile : LightProjectElement
    {
        public event Action<LightCodeFile, bool> DirtyStateChanged;
        public event Action<LightCodeFile, bool> InDevelopmentStateChanged;
        private string projectRootPath;
        private bool isDirty;
        private bool inDevelopment;
        public LightCodeFile(string providerKey, string filePath, string projectRootPath) : base(providerKey)
        {
            this.projectRootPath = projectRootPath;
            base.Path = filePath;
        }
        public Guid Id { get; set; }
        public override string ProjectRootPath { get => projectRootPath; set => projectRootPath = value; }
        /// <summary>
        /// Removes every occurrence of the root string, not just a leading one, then trims leading
        /// backslashes; e.g. root C:\Proj and path C:\Proj\Tests\A.cs give Tests\A.cs.
        /// </summary>
        public override string RelativePath { get => base.Path.Replace(projectRootPath, string.Empty).TrimStart('\\'); }
        /// <summary>
        /// The event fires even when the new value equals the old one.
        /// </summary>
        public bool InDevelopment { get => inDevelopment; set { inDevelopment = value; OnInDevelopmentStateChanged(value); } }
        public bool IsDirty
        {
            get => isDirty;
            set
            {
                // Listeners hear only real transitions, so setting the same value twice raises
                // nothing.
                if (isDirty != value)
                {
                    isDirty = value;
                    OnDirtyStateChanged(value);
                }
            }
        }
        public string GetCodeContent()
        {
            try
            {
                return File.ReadAllText(base.Path);
            }
            catch (Exception ex)
            {
                // A read failure is reported and turned into an empty string, so callers cannot
                // tell a failed read from an empty file.
                ArtOfTest.Common.TraceInfo.ProjectModel.ReportException(ex, "LightCodeFile.GetCodeContent", new object[0]);
                return string.Empty;
            }
        }
        protected void OnDirtyStateChanged(bool isDirty)
        {
            DirtyStateChanged?.Invoke(this, isDirty);
        }
        private void OnInDevelopmentStateChanged(bool inDevelopment)
        {
            InDevelopmentStateChanged?.Invoke(this, inDevelopment);
        }
    }
}
