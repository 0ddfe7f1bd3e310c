/*
 * A template wizard records only the project a template generates, keeping it in a static slot for
 * one later pickup.
 */
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using System.Collections.Generic;

namespace Telerik.JustMock.VS.VSTemplateWizard
{
    public class TemplateWizard : IWizard
    {
        private static Project project;

        /// <summary>
        /// Returns the last recorded project and resets the slot, so a second call before another
        /// generation returns null.
        /// </summary>
        public static Project GetProject()
        {
            var temp = project;
            project = null;
            return temp;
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
            // Overwrites any earlier project that was never picked up.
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
