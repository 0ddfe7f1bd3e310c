/*
 * Adds or updates a library reference for the project whose References node is the only item
 * selected in Solution Explorer. If that project already has a JmReference, it goes into one
 * UpdateReferencePresenter window together with every other project in the solution whose
 * JmReference has the same path. Otherwise a modal AddReferenceControl dialog opens with this
 * object as its callback. Through that callback, Validate compares a file already in the target
 * folder with the installed one to decide whether to copy it, and AddJustMockReferences copies the
 * file if asked and adds the reference.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Windows;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;
using Telerik.JustMock.VS;
using Telerik.JustMock.VS.Core;
using Telerik.JustMock.VS.Dialogs;
using Telerik.JustMock.VS.Helpers;
using VSLangProj;
using Task = System.Threading.Tasks.Task;

namespace Telerik.JustMock.VS.Async.Commands {

    public class AddJustMockReferencesCommand : JustMockCommand, AddReferenceControl.IAddReferenceControlCallback {
        private readonly DTE2 application;

        public AddJustMockReferencesCommand
        (
            IStateAddIn stateAddIn, 
            DTE2 application, 
            Package package, 
            CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
            this.application = application;
        }

        protected override void OnExecute() {
            try {
                // SelectedItems comes back as a COM array, and any selection other than exactly
                // one node makes the command do nothing.
                var selectionArray = (Array)application.ToolWindows.SolutionExplorer.SelectedItems;
                if (selectionArray.Length != 1) {
                    return;
                }

                var item = selectionArray.GetValue(0) as UIHierarchyItem;

                // Only a node named References is acted on, and the ProjectDescription is then
                // built from that hierarchy item.
                if (item.Name != "References")
                    return;

                var selectedProjectDescription = new ProjectDescription(item);

                // An existing reference switches to update mode. The selected project is added
                // first. Each other project is skipped if it has the same name (so the selected
                // one is not added twice), has no reference, or has a reference with a different
                // path. For example, with A selected at path X, B at X, C at Y and D without a
                // reference, the window lists A and B.
                if (selectedProjectDescription.JmReference != null)
                {
                    var presenter = new UpdateReferencePresenter(this.application, this.stateAddIn);
                    presenter.AddItem(selectedProjectDescription);

                    var solutionEnumerator = application.Solution.Projects.GetEnumerator();
                    while (solutionEnumerator.MoveNext())
                    {
                        var currentProjectDescription = new ProjectDescription(solutionEnumerator.Current as Project);
                        if (selectedProjectDescription.ProjectName == currentProjectDescription.ProjectName
                            || currentProjectDescription.JmReference == null
                            || currentProjectDescription.JmReference.Path != selectedProjectDescription.JmReference.Path)
                            continue;

                        presenter.AddItem(currentProjectDescription);
                    }

                    presenter.ShowUpdateWindow();
                    return;
                }

                // With no reference yet, the add dialog opens and proposes a folder beside the
                // solution file as the target; for example, C:\src\App.sln gives C:\src\JustMock.
                var addReferenceView = new WpfHostWindow<AddReferenceControl>(application.MainWindow.HWnd) {
                    Title = "Add JustMock Reference",
                    View = { AddReferenceControlCallback = this }
                };
                addReferenceView.View.ProjectDescription = selectedProjectDescription;
                addReferenceView.View.SpecificPath = Path.Combine(Path.GetDirectoryName(application.Solution.FullName), "JustMock");
                addReferenceView.WindowStyle = WindowStyle.ToolWindow;
                addReferenceView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The height is fixed at 280, while the width can range from 570 to 800.
                addReferenceView.MinHeight = 280;
                addReferenceView.MaxHeight = addReferenceView.MinHeight;
                addReferenceView.MinWidth = 570;
                addReferenceView.MaxWidth = 800;
                
                addReferenceView.ShowDialog();


            }
            catch (Exception e) {
                // Any failure above, including COM errors from the DTE calls, ends here in an
                // error box that has an empty caption.
                System.Windows.Forms.MessageBox.Show("Error: " + e.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        
        /// <summary>
        /// Always enabled, because the selection checks are done inside OnExecute instead.
        /// </summary>
        public override bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// With a destination folder, the folder is created if needed and the reference points
        /// inside it; the installed file is copied there, overwriting any existing file, only when
        /// copyFile is true. With a null folder, the reference points straight into the install
        /// folder. The last AddReference argument is true only when a folder was given. Errors are
        /// shown in a message box, and the method returns true in every case.
        /// </summary>
        bool AddReferenceControl.IAddReferenceControlCallback.AddJustMockReferences(ProjectDescription projectDescription, string destinationDir, bool copyFile) {
            var messageCaption = "Add JustMock Reference";
            try {
                bool isEmptyDestinationDirectory = destinationDir == null;
                string jmReferencePath;
                if (!isEmptyDestinationDirectory) {
                    if (!Directory.Exists(destinationDir)) {
                        Directory.CreateDirectory(destinationDir);
                    }
                    string installJustMockExtensionPath = Path.Combine(InstallPathHelper.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
                    jmReferencePath = Path.Combine(destinationDir, projectDescription.JustMockLibFileName);
                    if (copyFile) {
                        File.Copy(installJustMockExtensionPath, jmReferencePath, true);
                    }
                }
                else {
                    jmReferencePath = Path.Combine(InstallPathHelper.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
                }


                AddUpdateReferenceHelper.AddReference(projectDescription.Project.Object as VSProject, jmReferencePath, (!isEmptyDestinationDirectory));

            }
            catch (Exception e) {
                System.Windows.Forms.MessageBox.Show("Error: " + e.Message, messageCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return true;
        }

        /// <summary>
        /// If no file with the library's name exists in destinationDir, copyFile stays true and the
        /// text is empty. If one exists, its version is compared with the installed copy: a
        /// positive result gives the "installed is newer" text and a negative one the "older" text,
        /// both keeping copyFile true. Equal versions clear copyFile and return an empty text.
        /// </summary>
        public string Validate(ProjectDescription projectDescription, string destinationDir, out bool copyFile) {
            string filename = Path.Combine(destinationDir, projectDescription.JustMockLibFileName);
            string message = string.Empty;
            copyFile = true;
            if (File.Exists(filename)) {
                int referenceInstalledVersionComparison = AddUpdateReferenceHelper.GetReferenceInstalledVersionComparison(filename, Path.Combine(InstallPathHelper.JustMockInstallPath.Value, projectDescription.JustMockLibFileName));
                if (referenceInstalledVersionComparison > 0) {
                    message = string.Format("The installed version of JustMock is newer than the version of the file {0}.", filename);
                } else if (referenceInstalledVersionComparison < 0) {
                    message = string.Format("The installed version of JustMock is older than the version of the file {0}.", filename);
                } else {
                    copyFile = false;
                }
            }
            return message;
        }
    }
}
