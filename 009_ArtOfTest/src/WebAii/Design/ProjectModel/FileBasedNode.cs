/*
 * Models one file in a project tree. Each node keeps only its own name and a link to its parent
 * collection. It derives its full path, owning project, host and source control repository by
 * walking up that parent chain to the project node at the top. Renaming through FriendlyName first
 * moves the file on disk through the host, so a failed move leaves the node's stored name as it
 * was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Telerik.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    public class FileBasedNode : ViewModelBase
    {
        internal const int MAX_FILE_PATH = 260;
        /// <summary>
        /// The constructor strips the directory, so this normally holds only the leaf name, such as
        /// "Login.tstest". ProjectNode overwrites it with a full path.
        /// </summary>
        private string _filename;
        private FileBasedNodeCollection _parent;
        /// <summary>
        /// Only ProjectNode.Host reads this field. The base Host getter ignores it and asks the
        /// containing project instead.
        /// </summary>
        protected StandaloneHost m_host;

        private SourceControlStatus _sourceControlStatus;

        #region constructors

        public FileBasedNode(FileBasedNodeCollection parent, string filePath)
        {
            _parent = parent;
            _filename = Path.GetFileName(filePath);
        }
        #endregion

        #region public methods

        [Browsable(false)]
        public virtual ProjectNode ContainingProject
        {
            // Recurses up the parent chain. ProjectNode overrides this to return itself, which
            // ends the walk.
            get { return Parent.ContainingProject; }
        }

        [ReadOnly(true)]
        public virtual string Filename
        {
            get { return _filename; }
            set
            {
                _filename = value;
            }
        }

        public virtual string FriendlyName
        {
            // The extension is dropped, so "Login.tstest" shows as "Login".
            get { return Path.GetFileNameWithoutExtension(_filename); }
            set
            {
                // A null or empty name leaves the file and the node untouched.
                if (string.IsNullOrEmpty(value))
                    return;

                string message = string.Empty;
                // The old extension is kept, so renaming "Login.tstest" to "Home" targets
                // "Home.tstest" in the same directory.
                string extension = Path.GetExtension(_filename);
                string oldFilePath = FilePath;
                string newFilePath = Path.Combine(Path.GetDirectoryName(FilePath), value + extension);

                // The comparison is ordinal, so a case-only change such as "login" still counts as
                // a rename and goes through the move.
                if (!oldFilePath.Equals(newFilePath, StringComparison.Ordinal))
                {
                    // The host moves the file under the project's repository. The stored name and
                    // the change notification are updated only when the move succeeds.
                    if (Host.MoveControlledFile(Repository, oldFilePath, newFilePath, out message))
                    {
                        Filename = Path.GetFileName(newFilePath);
                        OnPropertyChanged("FriendlyName");
                    }
                    else
                    {
                        // An empty message from a failed move is reported as a name clash.
                        if (string.IsNullOrEmpty(message))
                        {
                            message = "Unable to change name: a file already exists by that name";
                        }
                        MessageBoxes.ShowErrorDialog(message, MessageBoxButtons.OK);
                    }
                }
            }
        }

        [Browsable(false)]
        public FileBasedNodeCollection Parent
        {
            get { return _parent; }
        }

        public virtual string FilePath
        {
            get
            {
                // Joins the parent's path with this node's name: "C:\Proj" with "Login.tstest"
                // gives "C:\Proj\Login.tstest". Without a parent path, the name alone is returned.
                if (Parent != null && Parent.FilePath != null && Filename != null)
                {
                    return System.IO.Path.Combine(Parent.FilePath, Filename);
                }
                else
                {
                    // this probably is the root
                    return Filename;
                }
            }
        }

        public virtual string DirectoryPath
        {
            get { return Path.GetDirectoryName(FilePath); }
        }

        /// <summary>
        /// A plain file reports only its own path. The recursive flag is not used here.
        /// </summary>
        public virtual List<string> GetAllFiles(bool recursive = true)
        {
            return new List<string> { FilePath };
        }

        #region Source Control

        [Browsable(false)]
        public virtual SourceControlStatus SourceControlStatus
        {
            get
            {
                return _sourceControlStatus;
            }
            internal set
            {
                _sourceControlStatus = value;                
            }
        }

        [Browsable(false)]
        internal IRepositoryInfo Repository
        {
            get
            {
                // Resolved on every read through the containing project's user settings, so a
                // changed repository setting is seen without rebuilding nodes.
                return ContainingProject.Project.UserSettings.SourceControlRepository;
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// Gets the host of the node.
        /// </summary>
        public virtual StandaloneHost Host
        {
            get
            {
                // The host comes from the project at the top of the chain, or is null when there
                // is none.
                if (ContainingProject == null)
                    return null;
                return ContainingProject.Host;
            }
            protected set
            {
                // Stores into m_host, which only ProjectNode.Host returns. On other node types the
                // getter does not read it.
                m_host = value;
            }
        }

        public virtual bool DisplaysSourceControlStatus
        {
            get
            {
                // Off by default. TestNode overrides this to turn it on.
                return false;
            }
        }

        /// <summary>
        /// Whether a name (with its extension) can be a file's name (the rule of the base UI's FileHelper, which the
        /// newer dialogs call).
        /// </summary>
        public static bool IsValidFileName(string fileName, out string error)
        {
            return Telerik.TestStudio.BaseUI.Base.FileHelper.IsValidFileName(fileName, out error);
        }
    }
}
