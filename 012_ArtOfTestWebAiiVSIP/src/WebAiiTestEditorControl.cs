/*
 * Hosts the editor for one WebAii test inside Visual Studio as a borderless form, with a toolbar
 * above a panel that holds the test viewer. LoadTest asks the package registered for the test's
 * type to build the toolbar on the first load only, and a fresh viewer container on every load,
 * then initializes both with the test case. The form listens to the test's data-info property
 * changes to refresh the toolbar data, and Detach removes that listener. OneWayCodeGen writes a
 * generated test method into a code file added from a template, and adds element code and an XML
 * data file as the project settings require.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.TestTools.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAiiVSIP.ProjectModel;
using ArtOfTest.WebAiiVSIP.CodeGeneration;
using ArtOfTest.Common.Design.CodeGeneration;
using VSLangProj;

using EnvDTE;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// A web test editing control that shows web test nodes in a tree view and corresponding web test recordings on the right 
    /// hand side as you select different nodes in the tree view.
    /// </summary>
    internal class WebAiiTestEditorControl : System.Windows.Forms.Form, ITestEditorControl
    {
        /// <summary>
        /// The test currently shown; set by LoadTest and read by Reload, Detach, the data-change
        /// handler and code generation.
        /// </summary>
        private WebAiiTest _editingTest;
        /// <summary>
        /// Replaced on every LoadTest; Reload and Dispose dispose the container it holds.
        /// </summary>
        private ITestViewerContainer _viewerContainer;
        /// <summary>
        /// Created by the first LoadTest and reused for every later load.
        /// </summary>
        private IDevToolbar _devToolbar;

        internal WebAiiTestEditorControl()
        {
            InitializeComponent();

            // Borderless, so only the toolbar and the viewer panel show.
            FormBorderStyle = FormBorderStyle.None;
        }

        internal WebAiiTest EditingTest
        {
            get { return _editingTest; }
        }

        #region ITestViewer Implementation

        public void Reload()
        {
            // Kept because LoadTest below replaces _viewerContainer with a new container.
            ITestViewerContainer tempViewer = _viewerContainer;

            // Brings the test up to date before it is loaded again.
            _editingTest.EnsureUpToDate();

            // LoadTest clears the placeholder panel, which takes the old container off the form,
            // so the old container is disposed only after the new one is in place.
            LoadTest(_editingTest);

            ((UserControl)tempViewer).Dispose();
            tempViewer = null;

            this.Update();
        }

        /// <summary>
        /// Loads a ArtOfTest.WebAiiVSIP test an instantiates and initializes the corresponding viewer container.
        /// Also subscribes to property changed event on the test that notifies us of structure changes to the test.
        /// </summary>
        /// <param name="test"></param>
        public void LoadTest(ITestElement test)
        {
            // The cast throws InvalidCastException for any test element that is not a WebAiiTest.
            _editingTest = (WebAiiTest)test;

            // On the first load only, the toolbar made by the designer is removed and replaced by
            // the package's toolbar, which gets the same location, size and name the designer
            // used.
            if (_devToolbar == null)
            {
                this.Controls.Remove(toolStrip1);
                this.SuspendLayout();

                // The package registered for the test case's type supplies both the toolbar and
                // the viewer container.
                _devToolbar = ((IVSPkg)Orchestrator.Current.Packages[_editingTest.TestCase.TestType]).CreateDevToolbar(this, _editingTest);

                toolStrip1 = _devToolbar.VsToolStrip;
                toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
                toolStrip1.Location = new System.Drawing.Point(0, 0);
                toolStrip1.Name = "toolStrip1";
                toolStrip1.Size = new System.Drawing.Size(737, 25);
                toolStrip1.TabIndex = 1;
                toolStrip1.Text = "toolStrip1";
                this.Controls.Add(toolStrip1);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
                        
            // A new container is created on every call, Reload included.
            _viewerContainer = ((IVSPkg)Orchestrator.Current.Packages[_editingTest.TestCase.TestType]).CreateTestViewerContainer();

            // Drop viewer container in here
            UserControl container = (UserControl)_viewerContainer;

            container.SuspendLayout();
            
            // Clearing first keeps a single viewer in the panel.
            viewerPlaceHolder.Controls.Clear();
            viewerPlaceHolder.Controls.Add(container);
            
            // Get the TestExplainer attached and populated with the provided test
            _viewerContainer.Initialize(_editingTest.TestCase);

            // Let the container fill the space provided
            container.Dock = DockStyle.Fill;

            container.ResumeLayout(true);

            // Now call the test explorer to setup icons and whatever other test-specific
            // things it may need to do.
            _viewerContainer.TestExplorerContainer.ConfigureContainerForTest(_editingTest.TestCase);
            // Toolbar data is initialized only after the container has been configured for the
            // test.
            _devToolbar.InitData();

            // Subscribe to data info changes
            _editingTest.TestCase.DataInfo.PropertyChanged -= new PropertyChangedEventHandler(DataInfo_PropertyChanged);
            // Removing the handler before adding it keeps a single subscription when the same test
            // is loaded more than once, as Reload does.
            _editingTest.TestCase.DataInfo.PropertyChanged += new PropertyChangedEventHandler(DataInfo_PropertyChanged);
        }

        private void testExplorer1_PropertiesWindowRequest(object sender, EventArgs e)
        {
            WebAiiVSIP.Instance.ShowPropertiesWindow();
        }

        /// <summary>
        /// Unsubscribes from events on the current loaded test
        /// </summary>
        public void Detach()
        {
            // There is nothing to detach before the first LoadTest.
            if (_editingTest != null)
            {
                _editingTest.TestCase.DataInfo.PropertyChanged -= new PropertyChangedEventHandler(DataInfo_PropertyChanged);
            }
        }

        void DataInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of DataType reinitializes the toolbar data; other property changes are
            // ignored.
            if (e.PropertyName == "DataType")
            {
                _devToolbar.InitData();
            }
        }

        #endregion

        #region ITestEditorControl Members

        public ITestViewerContainer TestViewerContainer
        {
            get
            {
                return _viewerContainer;
            }
        }

        public IUIProject IUIProject
        {
            get
            {
                return WebAiiVSIP.Instance.VsProject;
            }
        }

        /// <summary>
        /// A project argument that is not an EnvDTE.Project reaches the helper as null.
        /// </summary>
        public bool AddReference(object project, string reference)
        {
            return VSProjHelper.AddReference(project as EnvDTE.Project, reference);
        }

        public object GetProject(string fullPathToProjFile)
        {
            return VSProjHelper.GetProject(fullPathToProjFile);
        }

        public void OneWayCodeGen(CodeGenerationLanguage lang, ArtOfTest.Common.Design.ProjectModel.UnitTestType unitType, System.CodeDom.CodeMemberMethod testMethod)
        {
            // Add file from template if does not exist already
            ProjectItem pi;
            // Any exception from the template helper is logged and shown on the status bar, and
            // code generation stops with nothing added.
            try
            {
                pi = VSProjHelper.AddFileFromTemplate(_editingTest.Name, lang, unitType, _editingTest.TestCase);
            }
            catch (Exception)
            {
                new LogEntriesList().Add(new LogEntry(ArtOfTest.Common.Design.LogEntryType.Error, ComponentType.VsPackage, "Unable to get VS code template.  Make sure your WebAii templates are installed."));
                WebAiiVSIP.Instance.WriteToStatusBar("Unable to load WebAii Test Template.  Please make sure templates are loaded.");
                return;
            }

            // A null item instead shows a warning dialog and also stops code generation.
            if (pi == null)
            {
                MessageBoxes.ShowWarningDialog("Unable to load WebAii Test Template.  Please make sure templates are loaded.", MessageBoxButtons.OK);
                return;
            }

            // Element definitions are generated only when the project settings ask for
            // PageElements identification: web tests get page element code, and any other test
            // type gets application element code.
            if (((ArtOfTest.WebAii.Design.ProjectModel.Project)_editingTest.TestCase.Project).UserSettings.GeneratedElementIdentificationType == GeneratedElementIdentificationType.PageElements)
            {
                if (_editingTest.TestCase.TestType == ArtOfTest.Common.Design.Extensibility.TestType.Web)
                {

                    ArtOfTest.WebAiiVSIP.CodeGeneration.CodeHelper.AddPageElementsCode(pi, lang);
                }
                else // app testing
                {
                    ArtOfTest.WebAiiVSIP.CodeGeneration.CodeHelper.AddApplicationsElementsCode(pi, lang);
                }
            }

            // The XML data file is added to the project only when the test is data-enabled, uses
            // an XML file with a built-in document, and has a non-empty path.
            if (_editingTest.TestCase.IsDataEnabled && _editingTest.TestCase.DataInfo.DataType == TestDataType.XmlFile &&
                _editingTest.TestCase.DataInfo.BuiltInDocument != null &&
                _editingTest.TestCase.DataInfo.XmlFilePath != String.Empty)
            {
                VSProjHelper.AddFileToProject(_editingTest.TestCase.DataInfo.XmlFilePath, (ArtOfTest.WebAii.Design.ProjectModel.Project)_editingTest.TestCase.Project);
            }

            // Add the test method to that file
            ArtOfTest.WebAiiVSIP.CodeGeneration.CodeHelper.AddMethod(testMethod, pi, lang);
        }
        #endregion

        /// <summary>
        /// Releases resources used by this instance
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The viewer container is detached and disposed whenever one exists, whichever way
            // Dispose was called.
            if (_viewerContainer != null)
            {
                Detach();
                ((UserControl)_viewerContainer).Dispose();
            }

            base.Dispose(disposing);

            // The toolbar may be the one supplied by the package rather than a designer control,
            // so it is disposed explicitly after the base form.
            toolStrip1.Dispose();
            this.Controls.Clear();
        }

        /// <summary>
        /// Designer layout: a 737x25 toolbar at the top and the viewer panel filling the remaining
        /// 737x472 area.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ArtOfTest.WebAii.Design.UI.VsToolStrip();
            this.viewerPlaceHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(737, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // viewerPlaceHolder
            // 
            this.viewerPlaceHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewerPlaceHolder.Location = new System.Drawing.Point(0, 25);
            this.viewerPlaceHolder.Name = "viewerPlaceHolder";
            this.viewerPlaceHolder.Size = new System.Drawing.Size(737, 472);
            this.viewerPlaceHolder.TabIndex = 2;
            // 
            // WebAiiTestEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 497);
            this.Controls.Add(this.viewerPlaceHolder);
            this.Controls.Add(this.toolStrip1);
            this.Name = "WebAiiTestEditorControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposed in Dispose only when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Replaced by the package's toolbar on the first LoadTest.
        /// </summary>
        private ArtOfTest.WebAii.Design.UI.VsToolStrip toolStrip1;
        /// <summary>
        /// Parent panel for the current viewer container.
        /// </summary>
        private System.Windows.Forms.Panel viewerPlaceHolder;
    }
}
