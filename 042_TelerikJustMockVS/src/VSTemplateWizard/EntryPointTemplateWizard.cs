namespace Telerik.JustMock.VS.VSTemplateWizard
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.TemplateWizard;

    /// <summary>
    /// RunStarted picks the template for the running IDE version and reads the names it needs.
    /// RunFinished then adds the project from that template, so it depends on RunStarted having run
    /// first.
    /// </summary>
    public class EntryPointTemplateWizard : IWizard
    {
        /// <summary>
        /// The name of the visual studio template for needed for the specific instance.
        /// </summary>
        private string projectTemplateName = null;

        /// <summary>
        /// The name of the new project, which will be created.
        /// </summary>
        private string projectName = null;

        /// <summary>
        /// The language used for the new project.
        /// </summary>
        private string language = null;

        /// <summary>
        /// The name of the destination dir.
        /// </summary>
        private string destination = null;

        /// <summary>
        /// A dictionary for consolidating all variables given by the wizard.
        /// </summary>
        private IDictionary<string, string> replacementsDictionary = null;

        /// <summary>
        /// Visual studio instance
        /// </summary>
        private EnvDTE.DTE dte = null;

        /// <summary>
        /// Before opening any files from the template.
        /// </summary>
        /// <param name="projectItem">Base item containing files, which will be added to the project.</param>
        public void BeforeOpeningFile(EnvDTE.ProjectItem projectItem)
        {
        }

        /// <summary>
        /// The project finished generating.
        /// </summary>
        /// <param name="project">Newly generated project.</param>
        public virtual void ProjectFinishedGenerating(EnvDTE.Project project)
        {
        }

        /// <summary>
        /// Project item finished generating.
        /// </summary>
        /// <param name="projectItem">Project item which finished generation.</param>
        public void ProjectItemFinishedGenerating(EnvDTE.ProjectItem projectItem)
        {
        }

        /// <summary>
        /// The addition of the actual C# project to solution is triggered here.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method creates the corresponding projects to this entry project.
        /// </para>
        /// </remarks>
        public void RunFinished()
        {

            EnvDTE80.Solution2 solution = (EnvDTE80.Solution2)this.dte.Solution;

            string templatePath = null;

            // The path MUST correspond to the *.vstemplate to use.
            templatePath = solution.GetProjectTemplate(this.projectTemplateName, this.language.ToString());

            // Throws KeyNotFoundException if the template supplies no "$targetframeworkversion$"
            // entry.
            var targetFrameworkVersion = this.replacementsDictionary["$targetframeworkversion$"];
            //We are working around a bug in VS 2013 and up that does not respect projects defined in vstemplate file.
            templatePath = AppendReplacementTokens(templatePath, targetFrameworkVersion);

            // All required replacement dictionary values will be passed as custom parameters in this call.
            solution.AddFromTemplate(templatePath, this.destination, this.projectName, false);
            // Set back to true only after AddFromTemplate returns, so solution-opened handling
            // stays off while the generated project is added. If AddFromTemplate throws, the flag
            // stays false.
            SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = true;
        }

        /// <summary>
        /// The wizard logic, which is performed before project generation.
        /// </summary>
        /// <param name="automationObject">Visual studio instance.</param>
        /// <param name="replacementsDictionary">All the needed variables in the vscontent file.</param>
        /// <param name="runKind">Mode in which the generation will be run (New project or addition to new solution).</param>
        /// <param name="customParams">Any custom parameters, if present.</param>
        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Cleared before anything else, so the flag is already off if the version check below
            // cancels the wizard.
            SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = false;
            this.replacementsDictionary = replacementsDictionary;

            this.dte = (EnvDTE.DTE)automationObject;

            // Only 11.0, 12.0 and 14.0 are accepted, each with its own template key in the
            // dictionary. Any other version cancels the wizard.
            switch (this.dte.Version)
            {
                case "11.0":
                    this.projectTemplateName = replacementsDictionary["$VS2012Template$"];
                    break;
                case "12.0":
                    this.projectTemplateName = replacementsDictionary["$VS2013Template$"];
                    break;
                case "14.0":
                    this.projectTemplateName = replacementsDictionary["$VS2015Template$"];
                    break;
                default:
                    throw new WizardCancelledException();
            }

            // Each lookup throws KeyNotFoundException if the template does not define that key.
            this.language = replacementsDictionary["$Language$"];
            this.projectName = replacementsDictionary["$safeprojectname$"];
            this.destination = replacementsDictionary["$destinationdirectory$"];
        }

        /// <summary>
        /// Appends tokens used in tpl files to the path so that they are processed.
        /// </summary>
        /// <param name="templatePath">Path to the tpl.</param>
        /// <param name="targetFrameworkVersion">The target framework version.</param>
        /// <returns>The path to the tpl with the tokens appended.</returns>
        private string AppendReplacementTokens(string templatePath, string targetFrameworkVersion)
        {
            // Example: "C:\T\a.vstemplate" with "4.5" gives
            // "C:\T\a.vstemplate|$targetframeworkversion$=4.5".
            return string.Format("{0}|$targetframeworkversion$={1}", templatePath, targetFrameworkVersion);
        }

        /// <summary>
        /// Determines whether the project item should be added.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Always true.</returns>
        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }
    }
}
