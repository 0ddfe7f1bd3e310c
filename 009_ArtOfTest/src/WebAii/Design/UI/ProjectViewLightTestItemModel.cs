/*
 * Project-explorer node for a lightweight test: it wraps a LightTest, exposes its fields to the
 * view and writes edits back to the test while marking it dirty. It checks whether coded steps
 * lack a matching function in the code-behind child, using the cached full Test when one is loaded
 * and otherwise parsing the test file's JSON. The context menu varies with test type,
 * in-development state and source control, and IsEnabled follows the active license SKU. The
 * constructor subscribes to the test's dirty and source-control events so bindings refresh when
 * the test changes.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using System.Windows.Threading;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.CodeGeneration;
using System.IO;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.Licensing;
using Telerik.Windows.Data;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Controls;


namespace ArtOfTest.WebAii.Design.UI
{
    public class ProjectViewLightTestItemModel : ProjectViewItemModelBase
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; every property below reads or writes through this test.
        /// </summary>
        readonly LightTest test;

        #endregion

        #region Public properties

        public override string TestTypeStr
        {
            get
            {
                // Reads the stored type directly, so unlike TestType it does not report Manual for
                // a test flagged IsManual.
                return test.TestType.ToString();
            }
        }

        public TestType TestType
        {
            get
            {
                // The IsManual flag overrides the stored type; BuildContextMenu relies on this to
                // hide recording for manual tests.
                if(test.IsManual)
                {
                    return TestType.Manual;
                }
                return test.TestType;
            }
        }

        public LightTest Test
        {
            get { return test; }
        }

        public override bool IsCodeChanged
        {
            get
            {
                // The && short-circuits, so CheckForChanges (which touches the code service and
                // may read the test file) runs only for tests with code-behind.
                return Test.HasCodeBehind && CheckForChanges();
            }
            set
            {
                // The assigned value is ignored; setting the property only raises a change
                // notification so bindings re-run the getter.
                OnPropertyChanged(() => IsCodeChanged);
            }
        }

        public override bool InDevelopment
        {
            get
            {
                return Test.InDevelopment;
            }
            set
            {
                // Important: Only up to date settings file should be used
                if (Orchestrator.Current.ActiveSettings.InDevelopmentFiles.Contains(Test.RelativePath))
                {
                    // Removing first and re-adding only when value is true keeps at most one entry
                    // per path: true leaves exactly one, false leaves none.
                    Orchestrator.Current.ActiveSettings.InDevelopmentFiles.Remove(Test.RelativePath);
                }

                if (value)
                {
                    Orchestrator.Current.ActiveSettings.InDevelopmentFiles.Add(Test.RelativePath);
                }
                // Marks the project dirty so the edited in-development list is saved with it.
                Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);

                Test.InDevelopment = value;
                // The code-behind item is expected to be the first child; its flag is kept in step
                // with the test's.
                var codeFileItem = Children.FirstOrDefault() as ProjectViewLightCodeFileItemModel;
                if (Test.HasCodeBehind && codeFileItem != null)
                {
                    codeFileItem.InDevelopment = value;
                }
                OnPropertyChanged(() => InDevelopment);
            }
        }

        /// <summary>
        /// Returns true when at least one coded step has no function with its id in the code file;
        /// no code-file child, or no coded steps, gives false.
        /// </summary>
        private bool CheckForChanges()
        {
            // The cast result is dereferenced without a check, so the UI project must be a
            // StandaloneHost here.
            StandaloneHost host = Orchestrator.Current.UIProject as StandaloneHost;
            var projectHost = host.CodeService;

            var codeFile = Children.FirstOrDefault() as ProjectViewLightCodeFileItemModel;
            if (codeFile == null)
                return false;

            string setup;
            // Only the function list is used; the setup text is discarded.
            var functions = projectHost.GetCodedFunctions(codeFile.LightCodeFile, out setup);

            // Looks up the fully loaded Test with the same Id; this local shadows the field of the
            // same name.
            var test =
                DataManager.FileSystemProvider.TestsBaseProvider.CachedTests.FirstOrDefault(x => x.Id == Test.Id) as
                    Test;

            if (test != null)
            {
                // DepthFirstRecursion walks nested steps too. Example: coded steps A and B with
                // functions containing only A gives true, because B is missing.
                var codedsteps = test.Steps.DepthFirstRecursion().Where(x => x.StepState == AutomationStepState.Coded);
                if (codedsteps.Count() == 0)
                    return false ;
                return codedsteps.Any(x => !functions.Contains(x.Id));
            }

            else
            {
                // No cached Test, so coded-step ids come from parsing the file on disk instead.
                return GetCodedMethods(Test.Path).Any(x => !functions.Contains(x));
            }
        }

        /// <summary>
        /// Expects each JSON level wrapped in "__value"/"__type" objects and returns the Id of
        /// every step whose Step "__type" is the full name of CodedStepDescriptor.
        /// </summary>
        private List<string> GetCodedMethods(string filePath)
        {
            List<string> res = new List<string>();
            try
            {
                using (StreamReader sr = File.OpenText(filePath))
                {
                    var root = JToken.ReadFrom(new JsonTextReader(sr))["__value"];

                    // A test with no Steps key yields an empty list, so CheckForChanges then
                    // reports no change.
                    if (root["Steps"] == null)
                        return res;
                    var allTestSteps = root["Steps"]["__value"].ToList();

                    //Load all recording steps recoursive including steps from data driven
                    allTestSteps = PopulateStepsRecursive(allTestSteps);

                    // If an exception occurs partway through, the catch below returns the list as
                    // it stands at that point.
                    allTestSteps.ForEach(js =>
                    {
                        if (js["__value"]["Step"]["__type"].ToString() == typeof(CodedStepDescriptor).FullName)
                        {
                            res.Add(js["__value"]["Id"].ToString());
                        }

                    });
                }
            }
            catch(Exception)
            {
                // ignored invalid test files
            }
            return res;
        }

        /// <summary>
        /// Same cache-first, file-second split as CheckForChanges, but only asks whether any coded
        /// step exists.
        /// </summary>
        public bool HasCodedSteps()
        {
            var test = DataManager.FileSystemProvider.TestsBaseProvider.CachedTests.FirstOrDefault(x => x.Id == Test.Id) as Test;
            if (test != null)
            {
                var codedsteps = test.Steps.DepthFirstRecursion().Where(x => x.StepState == AutomationStepState.Coded);
                if (codedsteps.Count() > 0)
                    return true;
                return false;
            }
            return HasCodedSteps(Test.Path);
        }

        /// <summary>
        /// Any read or parse error, including a missing key in a step, ends in false.
        /// </summary>
        private bool HasCodedSteps(string filePath)
        {
            try
            {
                using (StreamReader sr = File.OpenText(filePath))
                {
                    var root = JToken.ReadFrom(new JsonTextReader(sr))["__value"];

                    if (root["Steps"] == null)
                        return false;
                    var allTestSteps = root["Steps"]["__value"].ToList();

                    //Load all recording steps recoursive including steps from data driven
                    allTestSteps = PopulateStepsRecursive(allTestSteps);

                    if (allTestSteps.Any(js => js["__value"]["Step"]["__type"].ToString() == typeof (CodedStepDescriptor).FullName))
                    {
                        return true;
                    }
                }
            }
            catch(Exception)
            {
                //ignored invalid test files
            }
            return false;
        }

        /// <summary>
        /// Flattens steps in pre-order: each step is added before the steps of its branches.
        /// Example: S1 with one branch holding S2 and S3, then S4, gives S1, S2, S3, S4.
        /// </summary>
        protected List<JToken> PopulateStepsRecursive(List<JToken> allTestSteps)
        {
            var res = new List<JToken>();
            allTestSteps.ForEach(js =>
            {
                res.Add(js);
                // Steps without a Branches key are added on their own; a step lacking the Step or
                // __value keys throws here, which the callers catch.
                if (js["__value"]["Step"]["__value"]["Branches"] != null)
                {
                    js["__value"]["Step"]["__value"]["Branches"].ToList().ForEach(branch =>
                    {
                        // Takes the step list from the last child of each branch token and
                        // recurses, so branches nested inside branches are flattened too.
                        res.AddRange(PopulateStepsRecursive(branch.Last["__value"]["StepList"]["__value"].ToList()));
                    });
                }
            });
            return res;
        }
        
        #endregion

        #region Override base properties

        public override string TestAsStepStr
        {
            get
            {
                return TestAsStep.ToString();
            }
        }

        public override string InDevelopmentStr
        {
            get
            {
                return InDevelopment.ToString();
            }
        }

        public bool TestAsStep
        {
            get
            {
                // True when any test-as-step reference in the project points to this test's
                // relative path, compared case-insensitively.
                return
                    DataManager.LightProject.TestAsStepReferences.Where(
                                                r => r.RefPath.Equals(test.RelativePath, StringComparison.OrdinalIgnoreCase))
                                                .ToList()
                                                .Count > 0;
            }
        }

        public override string DisplayName
        {
            get
            {
                return test.FriendlyName;
            }
            set
            {
                // Renames only on a real change; validation runs before the project rename and the
                // dirty flag.
                if (value != test.FriendlyName)
                {
                    ValidateDisplayName(value);
                    DataManager.LightProject.RenameTest(test, value);
                    IsDirty = true;
                }
            }
        }

        public override bool IsDataDriven
        {
            get
            {
                return test.IsDataDriven;
            }
        }

        public override bool IsDirty
        {
            get
            {
                // Dirtiness lives on the test, so a change made on the test directly shows here
                // too.
                return test.IsDirty;
            }
            set
            {
                // Sets both the test's flag and the base flag so the saved state and the base's
                // handling stay in sync.
                test.IsDirty = value;
                base.IsDirty = value;
            }
        }

        public override string Owner
        {
            get
            {
                return test.Owner;
            }
            set
            {
                test.Owner = value;
                IsDirty = true;
                OnPropertyChanged("Owner");
            }
        }

        public override int Priority
        {
            get
            {
                return test.Priority;
            }
            set
            {
                test.Priority = value;
                // Writes the test's flag directly rather than through IsDirty, so base.IsDirty is
                // not assigned here, unlike Owner and Description.
                test.IsDirty = true;
                OnPropertyChanged("Priority");
            }
        }

        public override string Description
        {
            get
            {
                return test.Description;
            }
            set
            {
                test.Description = value;
                IsDirty = true;
                OnPropertyChanged("Description");
            }
        }

        public Guid Id
        {
            get { return test.Id; }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// A constructor where no data was firmly loaded keeping everything lazy loaded
        /// </summary>
        public ProjectViewLightTestItemModel(LightTest test) : base(ProjectViewItemKind.LightTest)
        {
            // Only the reference is stored; nothing is read from the test here beyond its
            // source-control status.
            this.test = test;
            // Raises notifications for properties derived from the test whenever its dirty state
            // changes; the handler keeps this model referenced by the test.
            this.test.DirtyStateChanged += (ltest, state) =>
            {
                //ensure the Test item name gets updated
                OnPropertyChanged(() => IsDirty);
                OnPropertyChanged(() => IsDataDriven);
                OnPropertyChanged(() => TestType);
                OnPropertyChanged(() => Owner);
                OnPropertyChanged(() => Priority);
            };

            // Copies the initial status, then the handler below keeps it in sync with the test.
            SourceControlStatus = test.SourceControlStatus;
            test.SourceControlStateChanged += () => { SourceControlStatus = test.SourceControlStatus; };

            // Computes IsEnabled once for the current SKU before subscribing for later SKU
            // changes.
            OnSkuChanged();
            RegisterForSkuChanged();
        }

        /// <summary>
        /// Does nothing for test items.
        /// </summary>
        public override void ParentChanged()
        {
        }

        #endregion

        #region Context Menu
        /// <summary>
        /// Starts from the base menu and appends commands in groups divided by separators.
        /// </summary>
        protected override ProjectViewItemContextMenuModel BuildContextMenu()
        {
            var menu = base.BuildContextMenu();
            var openFilesCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.OpenFiles);
            menu.SubItems.Add(openFilesCommand);
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            var runTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RunTest);
            menu.SubItems.Add(runTestCommand);

            // Uses the TestType property, so tests flagged IsManual also get no Record entry, as
            // do load tests.
            if (TestType != TestType.Load && TestType != TestType.Manual )
            {
                var recordTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RecordInTest);
                menu.SubItems.Add(recordTestCommand);
            }

            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            var runWithDataBindingCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.DataBindTest);
            menu.SubItems.Add(runWithDataBindingCommand);
            var unbindTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.UnbindTest);
            menu.SubItems.Add(unbindTestCommand);


            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            var cutTestCommand = new ProjectViewItemContextMenuModel(RibbonCommands.Cut);
            // Pack URIs point at icons in the theme assembly; relative-or-absolute lets WPF
            // resolve the component path.
            cutTestCommand.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/cut-16.png", UriKind.RelativeOrAbsolute));
            menu.SubItems.Add(cutTestCommand);
            var copyTestCommand = new ProjectViewItemContextMenuModel(RibbonCommands.Copy);
            copyTestCommand.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/copy-16.png", UriKind.RelativeOrAbsolute));
            menu.SubItems.Add(copyTestCommand);
            var pasteCommand = new ProjectViewItemContextMenuModel(RibbonCommands.Paste);
            pasteCommand.Icon = new BitmapImage(new Uri("/Telerik.TestStudio.Theme;component/Icons/paste-16.png", UriKind.RelativeOrAbsolute));
            menu.SubItems.Add(pasteCommand);
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            var checkForUsageCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.UsedByTest);   
            menu.SubItems.Add(checkForUsageCommand);
            var renameTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RenameTest);
            menu.SubItems.Add(renameTestCommand);
            var deleteTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.DeleteTest);
            menu.SubItems.Add(deleteTestCommand);

            //InDevelopment
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            // Shows the opposite of the current state, read from the same settings list the
            // InDevelopment setter edits.
            if (Orchestrator.Current.ActiveSettings.InDevelopmentFiles.Contains(Test.RelativePath))
            {
                menu.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.RemoveInDevelopment));
            }
            else{
                menu.SubItems.Add(new ProjectViewItemContextMenuModel(ProjectExplorerCommands.InDevelopment));
            }
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });

            var excludeFromProjectCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.ExcludeFromProject);
            menu.SubItems.Add(excludeFromProjectCommand);
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            ProjectViewItemContextMenuModel sourceControlMenu = null;
            // The source-control submenu and its separator are added only when the builder reports
            // that a submenu was built.
            if (BuildSourceControlSubMenu(ref sourceControlMenu))
            {
                menu.SubItems.Add(sourceControlMenu);
                menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            }
            var showInExplorerCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.ShowFileInWindowsExplorer);
            menu.SubItems.Add(showInExplorerCommand);
            menu.SubItems.Add(new ProjectViewItemContextMenuModel { IsSeparator = true });
            var propertiesTestCommand = new ProjectViewItemContextMenuModel(ProjectExplorerCommands.PreviewTestProperties);
            menu.SubItems.Add(propertiesTestCommand);
            return menu;
        }
        protected override void OnSkuChanged()
        {
            // Checks the stored type string rather than the TestType property, so a manual-flagged
            // test is licensed by its stored type.
            IsEnabled =  Telerik.Licensing.LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(Test.TestType.ToString());
        }
        #endregion
    }

}
