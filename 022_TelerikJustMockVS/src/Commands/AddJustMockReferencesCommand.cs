/*
 * Handles the command on a project's References node in Solution Explorer, and either updates an
 * existing reference or adds a new one. If the selected project already has a JmReference, that
 * project goes into an UpdateReferencePresenter, together with every other project whose
 * JmReference has the same path, and the update window is shown. Otherwise a modal WPF window
 * hosts AddReferenceControl, with this object as its callback. The control calls Validate to
 * compare a DLL already in the target folder with the installed one, then calls
 * AddJustMockReferences to copy the file if needed and add the reference. Exceptions are reported
 * in error message boxes instead of being rethrown.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using EnvDTE;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;
using Telerik.JustMock.VS.Core;
using Telerik.JustMock.VS.Dialogs;
using VSLangProj;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Telerik.JustMock.VS.Commands
{
    public class AddJustMockReferencesCommand : JustMockCommand, AddReferenceControl.IAddReferenceControlCallback
    {
        private readonly DTE2 application;

        public AddJustMockReferencesCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
            this.application = application;
        }

        protected override void OnExecute()
        {
            try
            {
                // SelectedItems is returned as object, so it is cast to Array. Only a selection of
                // exactly one item goes on; an empty or multiple selection does nothing.
                Array selectedItems = (Array)this.application.ToolWindows.SolutionExplorer.SelectedItems;

                if (selectedItems.Length == 1)
                {
                    UIHierarchyItem item = selectedItems.GetValue(0) as UIHierarchyItem;
                    // the item has to be a project references
                    if (item.Name == "References")
                    {
                        // A non-null JmReference on this description means the project already has
                        // the reference, which leads to the update path instead of the add dialog.
                        ProjectDescription projectDescriptionSource = new ProjectDescription(item);

                        if (projectDescriptionSource.JmReference != null)
                        {
                            UpdateReferencePresenter presenter = new UpdateReferencePresenter(application, stateAddIn);
                            presenter.AddItem(projectDescriptionSource);

                            // Every project in the solution is visited, including the source
                            // project, which is skipped by the name comparison below.
                            IEnumerator projectsEnumerator = this.application.Solution.Projects.GetEnumerator();
                            while (projectsEnumerator.MoveNext())
                            {
                                ProjectDescription projectDescriptionDest = new ProjectDescription(projectsEnumerator.Current as Project);
                                // we don't want to add to the current project
                                if (projectDescriptionSource.ProjectName != projectDescriptionDest.ProjectName)
                                {
                                    if (projectDescriptionDest.JmReference != null)
                                    {
                                        // Paths must match exactly. For example, a project that
                                        // references a copy of the DLL in another folder is left
                                        // out of the update list.
                                        if (projectDescriptionDest.JmReference.Path == projectDescriptionSource.JmReference.Path)
                                        {
                                            presenter.AddItem(projectDescriptionDest);
                                        }
                                    }
                                }
                            }

                            // show the dialog in any case
                            presenter.ShowUpdateWindow();
                        }
                        else
                        {
                            // SpecificPath defaults to a "JustMock" folder beside the solution
                            // file. For example, C:\src\App.sln gives C:\src\JustMock.
                            var window = new WpfHostWindow<AddReferenceControl>(this.application.MainWindow.HWnd)
                            {
                                Title = "Add JustMock Reference",
                                View =
                                {
                                    AddReferenceControlCallback = this,
                                    ProjectDescription = projectDescriptionSource,
                                    SpecificPath = Path.Combine(Path.GetDirectoryName(this.application.Solution.FullName), "JustMock")
                                },
                                WindowStyle = WindowStyle.ToolWindow,
                                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                MinHeight = 280
                            };
                            // Setting MaxHeight equal to MinHeight fixes the height at 280, while
                            // the width can range from 570 to 800.
                            window.MaxHeight = window.MinHeight;
                            window.MinWidth = 570;
                            window.MaxWidth = 800;
                            window.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors from either branch end up here and are shown with an empty caption.
                MessageBox.Show("Error: " + exp.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// A null destinationDir means the installed DLL is referenced in place. Otherwise the
        /// folder is created if missing, the DLL is copied only when copyFile is true, and the copy
        /// is referenced. copyFile is false when Validate found a file of the same version already
        /// there. Returns true on every path, including after an error message.
        /// </summary>
        bool AddReferenceControl.IAddReferenceControlCallback.AddJustMockReferences(ProjectDescription projectDescription, string destinationDir, bool copyFile)
        {
            string caption = "Add JustMock Reference";
            try
            {
                bool shouldCopyDll = destinationDir != null;
                string dllPath;
                if (shouldCopyDll)
                {
                    if (!Directory.Exists(destinationDir))
                    {
                        Directory.CreateDirectory(destinationDir);
                    }

                    string srcPath = Path.Combine(JustMockPackageImplementation.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
                    dllPath = Path.Combine(destinationDir, projectDescription.JustMockLibFileName);
                    if (copyFile)
                    {
                        // Passing true overwrites any existing file at dllPath.
                        File.Copy(srcPath, dllPath, true);
                    }
                }
                else
                {
                    dllPath = Path.Combine(JustMockPackageImplementation.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
                }
                Project project = projectDescription.Project;
                VSProject reference = project.Object as VSProject;
                AddUpdateReferenceHelper.AddReference(reference, dllPath, shouldCopyDll);
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string and sets copyFile to true when no file exists yet. If a file
        /// exists, its version is compared with the installed DLL. A positive result gives the
        /// "newer" message and a negative one the "older" message, and in both cases copyFile stays
        /// true. A result of zero gives an empty string with copyFile false, so the existing file
        /// is kept.
        /// </summary>
        public string Validate(ProjectDescription projectDescription, string destinationDir, out bool copyFile)
        {
            string filePath = Path.Combine(destinationDir, projectDescription.JustMockLibFileName);
            string result = string.Empty;
            copyFile = true;
            if (File.Exists(filePath))
            {
                string installPath = Path.Combine(JustMockPackageImplementation.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
                int comparisonResult = AddUpdateReferenceHelper.GetReferenceInstalledVersionComparison(filePath, installPath);
                if (comparisonResult > 0)
                {
                    result = string.Format("The installed version of JustMock is newer than the version of the file {0}.", filePath);
                }
                else if (comparisonResult < 0)
                {
                    result = string.Format("The installed version of JustMock is older than the version of the file {0}.", filePath);
                }
                else
                {
                    copyFile = false;
                }
            }

            return result;
        }
    }
}
