/*
 * A template wizard that generates no content itself; it chooses another project template and adds
 * it to the current solution. RunStarted records the replacement tokens and DTE. It picks the
 * template name: the .NET Core one when $FrameworkType$ is "NetCore", otherwise one by Visual
 * Studio version. RunFinished resolves that template's path, appends a target framework parameter,
 * adds the project, and turns solution-opened handling back on in SolutionEventsSynchronizer after
 * RunStarted turned it off. For .NET Core, the framework comes from installed versions capped at
 * 6.0.
 */
namespace Telerik.JustMock.VS.Async.VSTemplateWizard
{
    using System.Collections.Generic;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio.TemplateWizard;
    using Telerik.NETCore.VersionService;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Shell;
    using System;
    using System.Linq;

    public class EntryPointTemplateWizard : IWizard
    {
        /// <summary>
        /// Any installed version above this, such as any 7.x, is never chosen.
        /// </summary>
        private readonly Version MaxSupportedNETCoreTargetVersion = new Version("6.0.65535");

        private const string FrameworkTypeKey = "$FrameworkType$";
        private string projectTemplateName;
        private string projectName;
        private string language;
        private string destination;
        private IDictionary<string, string> replacementsDictionary;
        private DTE dte;

        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public virtual void ProjectFinishedGenerating(Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public void RunFinished()
        {
            // dte, projectTemplateName, language, destination and projectName are all set in
            // RunStarted, so RunStarted must have completed before this call.
            Solution2 solution = (Solution2)this.dte.Solution;
            var templatePath = solution.GetProjectTemplate(this.projectTemplateName, this.language.ToString());
            templatePath = UpdateTargetFrameworkToken(templatePath);

            // Exclusive false adds the project to the open solution instead of closing it.
            solution.AddFromTemplate(templatePath, this.destination, this.projectName, false);

            SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = true;
        }

        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            // Event handling causes some exceptions inside VS and therefore it is disabled,
            // so it is not called while the solution is opened modally (with wizard)
            SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = false;
            this.replacementsDictionary = replacementsDictionary;

            this.dte = (DTE)automationObject;
            if (this.IsNetCoreProjectTemplateSelected(this.replacementsDictionary))
            {
                this.projectTemplateName = this.replacementsDictionary["$VSNetCoreTemplate$"];
            }
            else
            {
                // "15.0" uses the $VS2017Template$ token, and "16.0" and "17.0" both use
                // $VS2019Template$. Any other version cancels the wizard.
                switch (dte.Version)
                {
                    case "15.0":
                        this.projectTemplateName = this.replacementsDictionary["$VS2017Template$"];
                        break;
                    case "16.0":
                    case "17.0":
                        this.projectTemplateName = this.replacementsDictionary["$VS2019Template$"];
                        break;
                    default:
                        throw new WizardCancelledException();
                }
            }

            // These lookups throw KeyNotFoundException if the template does not define the token.
            this.language = this.replacementsDictionary["$Language$"];
            this.projectName = this.replacementsDictionary["$safeprojectname$"];
            this.destination = this.replacementsDictionary["$destinationdirectory$"];
        }

        private bool IsNetCoreProjectTemplateSelected(IDictionary<string, string> replacementsDictionary)
        {
            // The comparison is exact and case-sensitive, and a missing key counts as not .NET
            // Core.
            if (replacementsDictionary.ContainsKey(FrameworkTypeKey) && replacementsDictionary[FrameworkTypeKey] == "NetCore")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends one "|name=value" pair to the template path. A .NET Framework template gets e.g.
        /// "path|$targetframeworkversion$=4.8", and a .NET Core template gets e.g.
        /// "path|$netcoreframework$=net6.0".
        /// </summary>
        private string UpdateTargetFrameworkToken(string templatePath)
        {
            string result = templatePath;

            if (!this.IsNetCoreProjectTemplateSelected(this.replacementsDictionary))
            {
                string targetFrameworkVersion = this.replacementsDictionary["$targetframeworkversion$"];
                result = $"{templatePath}|$targetframeworkversion$={targetFrameworkVersion}";
            }
            else 
            {
                var targetNetCoreRuntimeArgument = this.PrepareTargetNetCoreArgument();
                result = $"{templatePath}|$netcoreframework$={targetNetCoreRuntimeArgument}";
            }

            return result;
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }

        private string GetLatestInstalledNetCoreVersion()
        {
            string latestInstalled = string.Empty;
            try
            {
                NETCoreVersionService netCoreVersionService = new NETCoreVersionService(dte.Version);
                // Keeps versions at or below the cap, reduces each to "Major.Minor", drops
                // duplicates and takes the last one in the order the service returns. For example,
                // 3.1.x, 5.0.x, 6.0.x, 7.0.x gives "6.0". An empty result makes Last throw, which
                // lands in the catch.
                latestInstalled = netCoreVersionService.GetSupportedVersions()
                    .Where(v => v <= MaxSupportedNETCoreTargetVersion)
                    .Select(v => GetFormatedVersionString(v))
                    .Distinct()
                    .Last();
            }
            catch
            {
                // Any failure, from the service or from an empty list, shows this message and then
                // cancels the wizard.
                MessageBox.Show(
                    ".NET Core SDK was not detected on the machine.", 
                    ".NET Core SDK required", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Asterisk);

                throw new WizardCancelledException();
            }

            return latestInstalled;
        }

        private string GetFormatedVersionString(Version version)
        {
            return string.Format($"{ version.Major }.{ version.Minor }");
        }

        private string PrepareTargetNetCoreArgument()
        {
            // The prefix depends on the version, e.g. "6.0" gives "net6.0".
            string netCoreVersion = GetLatestInstalledNetCoreVersion();
            var targetFrameworkPrefix = GetTargetFrameworkPrefix(netCoreVersion);

            return targetFrameworkPrefix + netCoreVersion;
        }

        private string GetTargetFrameworkPrefix(string version)
        {
            // "3.1" is not greater than 3.1, so it gives "netcoreapp3.1", while "5.0" gives "net".
            if (new Version(version) > new Version("3.1"))
            {
                return "net";
            }

            return "netcoreapp";
        }
    }
}
