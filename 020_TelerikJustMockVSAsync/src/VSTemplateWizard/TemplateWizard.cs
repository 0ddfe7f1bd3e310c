/*
 * A template wizard whose only work is to keep the generated project in a static field; its other
 * callbacks do nothing. GetProject hands that project out once and clears the field, so the next
 * call returns null until another project is generated.
 */
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace Telerik.JustMock.VS.Async.VSTemplateWizard
{
    public class TemplateWizard : IWizard
    {
        /// <summary>
        /// Static and shared by all instances, so a newer project replaces one that was never
        /// picked up.
        /// </summary>
        private static Project project;

        public static Project GetProject()
        {
            // Must be consumed once
            var retval = TemplateWizard.project;
            TemplateWizard.project = null;
            return retval;
        }

        void IWizard.RunFinished()
        {

        }

        void IWizard.RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
        }

        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        void IWizard.ProjectFinishedGenerating(Project project)
        {
            // Stores the project passed to ProjectFinishedGenerating for a later GetProject call.
            TemplateWizard.project = project;
        }

        void IWizard.ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        bool IWizard.ShouldAddProjectItem(string filePath)
        {
            return true;
        }
    }
}
