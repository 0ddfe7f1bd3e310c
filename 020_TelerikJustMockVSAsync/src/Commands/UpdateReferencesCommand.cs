/*
 * Gathers every project in the solution that has a JmReference into one UpdateReferencePresenter
 * and shows its update window. Projects without a reference are skipped.
 */
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.VS.Dialogs;

namespace Telerik.JustMock.VS.Async.Commands
{
    public class UpdateReferencesCommand : JustMockCommand
    {
        private DTE2 application;
        public UpdateReferencesCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId) : base(stateAddIn, application, package, commandId)
        {
            this.application = application;
        }

        /// <summary>
        /// Set from outside through VSCommandsService.UpdateReferencesCommand. The command is
        /// enabled only when this is true and the solution has at least one project, so an empty
        /// solution keeps it disabled whatever this flag holds.
        /// </summary>
        public bool CanExecuteUpdateReferencesCommand { get; set; }

        public override bool CanExecute()
        {
            return application.Solution.Projects.Count > 0 && this.CanExecuteUpdateReferencesCommand;
        }

        protected override void OnExecute()
        {
            var updateReferenceControl = new UpdateReferencePresenter(this.application, this.stateAddIn);
            var solutionEnumerator = application.Solution.Projects.GetEnumerator();
            while (solutionEnumerator.MoveNext())
            {
                var projectDescription = new ProjectDescription(solutionEnumerator.Current as Project);
                if (projectDescription.JmReference == null)
                    continue;

                updateReferenceControl.AddItem(projectDescription);   
            }
            updateReferenceControl.ShowUpdateWindow();
        }
    }
}
