/*
 * Collects every solution project whose ProjectDescription has a non-null JmReference into an
 * UpdateReferencePresenter and shows the update window, even when no project qualifies. The
 * command is enabled only when the solution has at least one project and
 * CanExecuteUpdateReferencesCommand has been set to true.
 */
using System.Collections;
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.VS.Dialogs;

namespace Telerik.JustMock.VS.Commands
{
    public class UpdateReferencesCommand : JustMockCommand
    {
        DTE2 application;

        public UpdateReferencesCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
            this.application = application;
        }

        /// <summary>
        /// Defaults to false, so the command stays disabled until something sets it through
        /// VSCommandsService.UpdateReferencesCommand. UpdateCommand then has to run for the change
        /// to reach the menu.
        /// </summary>
        public bool CanExecuteUpdateReferencesCommand { get; set; }

        public override bool CanExecute()
        {
            return application.Solution.Projects.Count > 0 && CanExecuteUpdateReferencesCommand;
        }

        protected override void OnExecute()
        {
            UpdateReferencePresenter presenter = new UpdateReferencePresenter(application, stateAddIn);

            IEnumerator projectsEnumerator = this.application.Solution.Projects.GetEnumerator();
            while (projectsEnumerator.MoveNext())
            {
                ProjectDescription projectDescription = new ProjectDescription(projectsEnumerator.Current as Project);
                // only for projects that have enabled JustMock reference
                if (projectDescription.JmReference != null)
                {
                    presenter.AddItem(projectDescription);
                }
            }

            presenter.ShowUpdateWindow();
        }
    }
}
