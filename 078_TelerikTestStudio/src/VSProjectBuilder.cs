using System;
using ArtOfTest.WebAii.Design.ProjectModel;
using Microsoft.Build.BuildEngine;
using ArtOfTest.WebAii.Design.Execution;
using System.IO;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Utility class to generate a valid Visual Studio project based on the regular
    /// WTS project
    /// </summary>
    internal class VSProjectBuilder
    {
        private const string CSTARGETS = @"$(MSBuildBinPath)\Microsoft.CSharp.targets";
        private const string CSPROJECTEXT = ".csproj";

        private const string VBTARGETS = @"$(MSBuildBinPath)\Microsoft.VisualBasic.targets";
        private const string VBPROJECTEXT = ".vbproj";

        private const string CSGUID = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        private const string VBGUID = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";

        private const string DEFAULT_TARGET_FX_35 = "3.5";
        private const string DEFAULT_TARGET_FX_40 = "4.0";

        public static bool BuildVSProject(string projectName, ArtOfTest.WebAii.Design.ProjectModel.Project project, VSVersions version, out string generatedProj)
        {
            // Stays empty on every false return; it is set only after the project file has been
            // saved.
            generatedProj = String.Empty;

            // Step 1: Determine our target version of MS Build Engine
            string toolsVersion = version == VSVersions.VS2008 ? DEFAULT_TARGET_FX_35 : DEFAULT_TARGET_FX_40;

            // Any exception below is traced and turned into false, so callers only learn success
            // or failure.
            try
            {
                CodeGenerationLanguage language = project.UserSettings.ProjectLanguage;
                string projectFolder = project.ProjectFullPath;

                // Check if the project already exists based on the project name
                // This will be a problem anyway cause we are re-writing over existing files
                string vbProject = Path.Combine(projectFolder, projectName + VBPROJECTEXT);
                // Both paths are built up front because the language may not be known until the
                // picker closes.
                string csProject = Path.Combine(projectFolder, projectName + CSPROJECTEXT);

                // The picker appears only when no language is set. Cancelling returns false before
                // any setting is changed or any file is written.
                if (language == CodeGenerationLanguage.NotSet)
                {
                    LanguagePicker picker = new LanguagePicker();
                    ModalWindow.Show(picker, null);

                    // If user cancels, cancel everything
                    if (picker.Language != CodeGenerationLanguage.NotSet)
                    {
                        language = picker.Language;
                    }
                    else
                    {
                        return false;
                    }
                }

                // This refuses to overwrite an existing file. Only the file for the chosen
                // language is checked, so an existing file for the other language does not block
                // this one.
                if (language == CodeGenerationLanguage.VisualBasic &&
                    File.Exists(vbProject))
                {
                    MessageBoxes.ShowErrorDialog(String.Format(
                        "Visual Studio project '{0}' already exists in project folder.", vbProject),
                        System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                else if (language == CodeGenerationLanguage.CSharp &&
                    File.Exists(csProject))
                {
                    MessageBoxes.ShowErrorDialog(String.Format(
                  "Visual Studio project '{0}' already exists in project folder.", csProject),
                     System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }

                // Get the UI Language generation setting
                project.UserSettings.ProjectLanguage = language;
                // The chosen language is stored in the project settings here, before the MSBuild
                // project is built or saved.
                project.VsProjectLanguage = language.ToString();

                // Step 2: Create our MSBuild project
                Microsoft.Build.BuildEngine.Project msProject = new Microsoft.Build.BuildEngine.Project(Microsoft.Build.BuildEngine.Engine.GlobalEngine, toolsVersion);

                // Step 3: Create property group
                BuildPropertyGroup pg = msProject.AddNewPropertyGroup(true);

                // Specify our tools version
                msProject.DefaultToolsVersion = toolsVersion;

                // Specify our targets by dfeault
                msProject.DefaultTargets = "Build";

                // Set the project type GUID depending on the language
                if (language == CodeGenerationLanguage.VisualBasic)
                {
                    // The shared GUID comes first, then the language's GUID, separated by a
                    // semicolon.
                    pg.AddNewProperty("ProjectTypeGuids", "{3AC096D0-A1C2-E12C-1390-A8335801FDAB};" + VBGUID);
                }
                else
                {
                    pg.AddNewProperty("ProjectTypeGuids", "{3AC096D0-A1C2-E12C-1390-A8335801FDAB};" + CSGUID);
                }

                // Set our root namespace
                pg.AddNewProperty("RootNamespace", project.UserSettings.Namespace);

                // Set our assembly name
                pg.AddNewProperty("AssemblyName", project.UserSettings.AssemblyName);

                // Set output directors
                pg.AddNewProperty("OutputPath", project.UserSettings.OutputFolder);

                // Tell Visual Studio this is a library
                pg.AddNewProperty("OutputType", "Library");

                // Specify the target .Net Framework version
                pg.AddNewProperty("TargetFrameworkVersion", "v" + toolsVersion);

                // Step 4: Create reference item group

                // Add our references
                BuildItemGroup refGroup = msProject.AddNewItemGroup();

                foreach (string reference in project.UserSettings.ProjectReferences)
                {
                    BuildItem refItem = refGroup.AddNewItem("Reference", reference);

                    // SpecificVersion false lets these references bind without an exact assembly
                    // version match. The prefix check is case-sensitive.
                    if (reference.StartsWith("ArtOfTest") || reference.StartsWith("Telerik") )
                    {
                        refItem.SetMetadata("SpecificVersion", "false");
                    }
                }

                // Step 5: Create item group
                BuildItemGroup ig = msProject.AddNewItemGroup();

                // Step 6: Add our project files
                TestCollection tests = ((FolderNode)project.RootNode).GetTests();

                // Tests are added as None items, so they are listed in the project but not
                // compiled.
                foreach (Test test in tests)
                {
                    ig.AddNewItem("None", test.Path);
                }

                foreach (FileBasedNode node in ((FileBasedNodeCollection)project.RootNode.Data).Children)
                {
                    // Paths are lowercased and made relative by removing the project folder. For
                    // example, "C:\Proj\Pages\A.aspx" with folder "C:\Proj" becomes
                    // "pages\a.aspx".
                    ig.AddNewItem("None", node.FilePath.ToLowerInvariant()
                        .Replace(projectFolder.ToLowerInvariant(), "").TrimStart('\\', '/'));
                }

                // Add our proj extensions to indicate this is a WTS project
                msProject.SetProjectExtensions("VisualStudio", String.Format("<UserProperties Name=\"{0}\" Version=\"{1}\" VsProjectLanguage=\"{2}\" />", project.Name, project.Version, language.ToString()));

                // Step 7: Setup language and targets
                if (language == CodeGenerationLanguage.CSharp)
                {
                    // The language targets are imported before the product targets file.
                    msProject.AddNewImport(CSTARGETS, "true");
                    msProject.AddNewImport("$(MSBuildExtensionsPath)\\Telerik\\WebUITestStudio\\Telerik.WebUITestStudio.targets", "true");
                                   

                    // Step 8: Save our MSBuild file
                    msProject.Save(csProject);
                    // Saving is the last step, so an exception before this point leaves no project
                    // file written.
                    generatedProj = csProject;
                }
                else
                {
                    msProject.AddNewImport(VBTARGETS, "true");
                    msProject.AddNewImport("$(MSBuildExtensionsPath)\\Telerik\\WebUITestStudio\\Telerik.WebUITestStudio.targets", "true");

                    // Step 8: Save our MSBuild file
                    msProject.Save(vbProject);
                    generatedProj = vbProject;
                }

                

                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.WriteLine("VSProjectBuilder.BuildVSProject: {0}", ex);

                return false;
            }
        }
    }
}
