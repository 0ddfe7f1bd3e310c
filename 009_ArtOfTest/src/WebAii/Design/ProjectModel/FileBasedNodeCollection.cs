/*
 * Extends the file node into a folder that holds child nodes and renames as a whole directory. Its
 * display name keeps the full leaf name. A rename to a reserved folder name is refused before the
 * host is asked to move the directory under source control, and the stored name changes only after
 * a successful move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    public abstract class FileBasedNodeCollection : FileBasedNode
    {
        #region constructors

        public FileBasedNodeCollection(FileBasedNodeCollection parent, string path)
            : base(parent, path)
        {
        }
        #endregion

        public override string FriendlyName
        {
            get
            {
                // Unlike a file node, no extension is stripped, so a folder named "v1.2" shows as
                // "v1.2".
                return Path.GetFileName(Filename);
            }
            set
            {
                if (string.IsNullOrEmpty(value) || base.FriendlyName == value)
                    return;

                // Reserved names are rejected before any move, so a blocked rename changes nothing
                // on disk.
                if (FolderNode.HIDDEN_FOLDERS.Contains(value))
                {
                    MessageBoxes.ShowErrorDialog("Cannot rename folder to reserved name", MessageBoxButtons.OK);
                    return;
                }

                // Only the last path segment is replaced: "C:\Proj\Old" renamed to "New" targets
                // "C:\Proj\New".
                string newFilePath = Path.Combine(Path.GetDirectoryName(FilePath), value);
                if (!FilePath.Equals(newFilePath, StringComparison.Ordinal))
                {
                    string oldPath = FilePath;
                    string message = string.Empty;
                    // The whole directory is moved through the host under the project's
                    // repository. The stored name and notification follow only if the move
                    // succeeds.
                    if (Host.MoveControlledDirectory(Repository,oldPath,newFilePath, out message))
                    {
                        Filename = Path.GetFileName(newFilePath);                        
                        OnPropertyChanged("FriendlyName");
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            message = "Unable to change name: a file already exists with that name";
                        }
                        MessageBoxes.ShowErrorDialog(message, MessageBoxButtons.OK);
                    }
                }
            }
        }

        public ObservableCollection<FileBasedNode> Children
        {
            get { return _children; }
        }

        ObservableCollection<FileBasedNode> _children = new ObservableCollection<FileBasedNode>();

        #region Methods
        public override List<string> GetAllFiles(bool recursive = true)
        {
            // The folder's own path comes first, followed by the files directly inside it.
            // Subfolders are not entered, and the recursive flag is ignored.
            List<string> files = new List<string>
            {
                FilePath
            };

            string[] otherFiles;
            try
            {
                // Any exception is swallowed, not only a missing folder, which leaves just the
                // folder's own path in the list.
                otherFiles = Directory.GetFiles(FilePath);
                files.AddRange(otherFiles);
            }
            catch { } //we will get a directorynotfoundexception for data fodler if file does not exist

            return files;

        }
        #endregion
    }
}
