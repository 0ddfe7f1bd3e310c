/*
 * A WinForms form hosts the editor toolbar strip for one web test. Register stores the test and
 * the editor control, and every button handler reads them, so Register has to be called before the
 * strip is used. The buttons add a code-behind file, turn the test's steps into a unit test,
 * create or bind data sources, configure Silverlight recording, and launch or attach a recording
 * browser. Every recording path ends in BrowserLaunched, which focuses the browser or reports the
 * error. Binding through the split button or through a new data source refreshes the split
 * button's label with InitData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using System.Threading;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Design.Data;
using Telerik.Licensing;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// Class to create the DevToolBar
    /// </summary>
    public class Toolbar : Form, IDevToolbar
    {
        /// <summary>
        /// Stores the Editing test object
        /// </summary>
        private IWebAiiTest _editingTest;
        /// <summary>
        /// Stores the test editor control
        /// </summary>
        private ITestEditorControl _testEditorControl;

        /// <summary>
        /// Create the toolbar
        /// </summary>
        public Toolbar()
        {
            InitializeComponent();
        }
        #region IDevToolbar implementation
        /// <summary>
        /// Register the controls associate with this editable test
        /// </summary>
        /// <param name="testEditorControl"></param>
        /// <param name="webAiiTest"></param>
        void IDevToolbar.Register(ITestEditorControl testEditorControl, IWebAiiTest webAiiTest)
        {
            // The handlers dereference both fields without checking them, so the toolbar depends
            // on this call happening before any click or InitData call.
            _testEditorControl = testEditorControl;
            _editingTest = webAiiTest;
        }

        /// <summary>
        /// Sets the data split button's label and the UnBind item from the test's binding. An
        /// external source shows its name and enables UnBind. A test that is not data driven shows
        /// "(none)" and disables UnBind. The built-in grid case only changes the label and leaves
        /// UnBind as it was.
        /// </summary>
        public void InitData()
        {
            if (_editingTest.IsDataDriven)
            {
                if (_editingTest.TestCase.DataType == TestDataType.BuiltInGrid)
                {
                    this.dataBindButton.Text = "BuiltInGrid";
                }
                else
                {
                    this.dataBindButton.Text = _editingTest.DataSource;
                    this.unbindbutton.Enabled = true;
                }
            }
            else
            {
                this.dataBindButton.Text = "(none)";
                this.unbindbutton.Enabled = false;
            }
        }
        /// <summary>
        /// Return the VsToolStrip associated with this dev toolbar
        /// </summary>
        VsToolStrip IDevToolbar.VsToolStrip
        {
            // The host gets the strip built in InitializeComponent, with every item and Click
            // handler wired below.
            get { return vsToolStrip1; }
        }
        #endregion //IDevToolbar implementation

        #region Auto-Generated Code (By the Visual Studio Winforms Designer)
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private VsToolStrip vsToolStrip1;
        private ToolStripButton addCodeBehind;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton oneWayCodeGen;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// The label of this split button is rewritten by InitData. Its drop-down holds the Add New
        /// submenu of source types and the UnBind item.
        /// </summary>
        private ToolStripSplitButton dataBindButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton configRecordBtn;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// The designer gives this split button no drop-down items. recordBtn_DropDownOpening
        /// rebuilds them each time the menu opens.
        /// </summary>
        private ToolStripSplitButton recordBtn;
        private ToolStripMenuItem addNewToolStripMenuItem;
        private ToolStripMenuItem excelToolStripMenuItem;
        private ToolStripMenuItem cSVToolStripMenuItem;
        private ToolStripMenuItem xMLToolStripMenuItem;
        private ToolStripMenuItem dataBaseToolStripMenuItem;
        private ToolStripMenuItem unbindbutton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.vsToolStrip1 = new VsToolStrip();
            this.addCodeBehind = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.oneWayCodeGen = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.dataBindButton = new ToolStripSplitButton();
            this.addNewToolStripMenuItem = new ToolStripMenuItem();
            this.excelToolStripMenuItem = new ToolStripMenuItem();
            this.cSVToolStripMenuItem = new ToolStripMenuItem();
            this.xMLToolStripMenuItem = new ToolStripMenuItem();
            this.dataBaseToolStripMenuItem = new ToolStripMenuItem();
            this.unbindbutton = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.configRecordBtn = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.recordBtn = new ToolStripSplitButton();
            this.vsToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vsToolStrip1
            // 
            this.vsToolStrip1.Items.AddRange(new ToolStripItem[] {
                this.addCodeBehind,
                this.toolStripSeparator1,
                this.oneWayCodeGen,
                this.toolStripSeparator2,
                this.dataBindButton,
                this.toolStripSeparator3,
                this.configRecordBtn,
                this.toolStripSeparator4,
                this.recordBtn});
            this.vsToolStrip1.Location = new Point(0, 0);
            this.vsToolStrip1.Name = "vsToolStrip1";
            this.vsToolStrip1.Size = new Size(450, 25);
            this.vsToolStrip1.TabIndex = 0;
            this.vsToolStrip1.Text = "vsToolStrip1";
            // 
            // addCodeBehind
            // 
            this.addCodeBehind.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.addCodeBehind.Image = Properties.Resources.add_code_behind;
            this.addCodeBehind.ImageTransparentColor = Color.Magenta;
            this.addCodeBehind.Name = "addCodeBehind";
            this.addCodeBehind.Size = new Size(23, 22);
            this.addCodeBehind.Text = "toolStripButton1";
            this.addCodeBehind.ToolTipText = "Add code behind file to your test";
            this.addCodeBehind.Click += new EventHandler(this.addCodeBehind_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // oneWayCodeGen
            // 
            this.oneWayCodeGen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.oneWayCodeGen.Image = Properties.Resources.OneWayCodeGen;
            this.oneWayCodeGen.ImageTransparentColor = Color.Magenta;
            this.oneWayCodeGen.Name = "oneWayCodeGen";
            this.oneWayCodeGen.Size = new Size(23, 22);
            this.oneWayCodeGen.Text = "toolStripButton2";
            this.oneWayCodeGen.ToolTipText = "Convert all steps to code";
            this.oneWayCodeGen.Click += new EventHandler(this.oneWayCodeGen_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // dataBindButton
            // 
            this.dataBindButton.DropDownItems.AddRange(new ToolStripItem[] {
                this.addNewToolStripMenuItem,
                this.unbindbutton});
            this.dataBindButton.Image = Properties.Resources.datadriven;
            this.dataBindButton.ImageTransparentColor = Color.Magenta;
            this.dataBindButton.Name = "dataBindButton";
            this.dataBindButton.Size = new Size(74, 22);
            this.dataBindButton.Text = "(none)";
            this.dataBindButton.ToolTipText = "External data sources this test is bound to. Click here to bind this test to a project level data source. (i.e. Excel, CSV)";
            this.dataBindButton.ButtonClick += new EventHandler(this.dataBindButton_ButtonClick);
            // 
            // addNewToolStripMenuItem
            // 
            this.addNewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.excelToolStripMenuItem,
                this.cSVToolStripMenuItem,
                this.xMLToolStripMenuItem,
                this.dataBaseToolStripMenuItem});
            this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            this.addNewToolStripMenuItem.Size = new Size(152, 22);
            this.addNewToolStripMenuItem.Text = "Add New";
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new Size(122, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            this.excelToolStripMenuItem.Click += new EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new Size(122, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            this.cSVToolStripMenuItem.Click += new EventHandler(this.cSVToolStripMenuItem_Click);
            // 
            // xMLToolStripMenuItem
            // 
            this.xMLToolStripMenuItem.Name = "xMLToolStripMenuItem";
            this.xMLToolStripMenuItem.Size = new Size(122, 22);
            this.xMLToolStripMenuItem.Text = "XML";
            this.xMLToolStripMenuItem.Click += new EventHandler(this.xMLToolStripMenuItem_Click);
            // 
            // dataBaseToolStripMenuItem
            // 
            this.dataBaseToolStripMenuItem.Name = "dataBaseToolStripMenuItem";
            this.dataBaseToolStripMenuItem.Size = new Size(122, 22);
            this.dataBaseToolStripMenuItem.Text = "DataBase";
            this.dataBaseToolStripMenuItem.Click += new EventHandler(this.dataBaseToolStripMenuItem_Click);
            // 
            // unbindbutton
            // 
            this.unbindbutton.Name = "unbindbutton";
            this.unbindbutton.Size = new Size(152, 22);
            this.unbindbutton.Text = "UnBind";
            this.unbindbutton.Click += new EventHandler(this.unbindbutton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // configRecordBtn
            // 
            this.configRecordBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.configRecordBtn.Image = Properties.Resources.silverlightIcon;
            this.configRecordBtn.ImageTransparentColor = Color.Magenta;
            this.configRecordBtn.Name = "configRecordBtn";
            this.configRecordBtn.Size = new Size(23, 22);
            this.configRecordBtn.Text = "toolStripButton3";
            this.configRecordBtn.ToolTipText = "Configure Silverlight App";
            this.configRecordBtn.Click += new EventHandler(this.configRecordBtn_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // recordBtn
            // 
            this.recordBtn.Image = Properties.Resources.RecordHS;
            this.recordBtn.ImageTransparentColor = Color.Magenta;
            this.recordBtn.Name = "recordBtn";
            this.recordBtn.Size = new Size(76, 22);
            this.recordBtn.Text = "Record";
            this.recordBtn.ButtonClick += new EventHandler(this.recordBtn_ButtonClick);
            this.recordBtn.DropDownOpening += new EventHandler(this.recordBtn_DropDownOpening);
            // 
            // Toolbar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(450, 256);
            this.Controls.Add(this.vsToolStrip1);
            this.Name = "Toolbar";
            this.Text = "Toolbar";
            this.vsToolStrip1.ResumeLayout(false);
            this.vsToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //Auto-Generated Code (By the Visual Studio Winforms Designer)
        #region Toolbar Actions
        /// <summary>
        /// Action to "Add" Code Behind for this test
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addCodeBehind_Click(object sender, EventArgs e)
        {
            // The code-behind file is created first so that Activate has a file to open.
            _editingTest.CreateCodeBehind();
            _editingTest.TestCode.Activate();

            // Data-driven tests also get a System.Data reference in the project found by the
            // test's project file path.
            if (_editingTest.TestCase.IsDataDriven)
            {
                _testEditorControl.AddReference(
                    _testEditorControl.GetProject(_editingTest.TestCase.Project.ProjectFileFullPath),
                    "System.Data");
            }
        }

        /// <summary>
        /// Launch the web recorder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recordBtn_ButtonClick(object sender, EventArgs e)
        {
            // The browser type and argument come from the test. A non-Silverlight test uses
            // Internet Explorer with an empty argument. A Silverlight web app uses Internet
            // Explorer with the app URL. A local Silverlight app uses the out-of-browser type with
            // the local directory.
            IRecorderWindowManager manager = Orchestrator.Current.Recorders[TestType.Web];

            if (!_editingTest.TestCase.IsSilverlightApp)
            {
                EnsureActiveBrowser(manager,
                    BrowserType.InternetExplorer,
                    string.Empty);
            }
            else
            {
                if (!_editingTest.TestCase.SilverlightAppRecordLocal)
                {
                    EnsureActiveBrowser(manager,
                        BrowserType.InternetExplorer,
                        _editingTest.TestCase.SilverlightAppWebUrl);
                }
                else
                {
                    EnsureActiveBrowser(manager,
                        BrowserType.SilverlightOutOfBrowser,
                        _editingTest.TestCase.SilverlightAppLocalDirectory);
                }
            }
        }
        /// <summary>
        /// The recorder manager's EnsureActiveBrowser of the older generation: the recorder connected now, else a new
        /// recording browser of the type.
        /// </summary>
        private void EnsureActiveBrowser(IRecorderWindowManager manager, BrowserType type, string arguments)
        {
            // An existing recorder is reused by calling BrowserLaunched directly with an empty
            // error. Otherwise a new recorder is launched in normal floating-UI mode, and
            // BrowserLaunched is passed as its completion callback.
            IAutomationHost active = manager.GetActiveRecorderOrNull();
            if (active != null)
                BrowserLaunched(active, string.Empty);
            else
                manager.LaunchNewRecorder(BrowserLaunched, FloatingUIMode.Normal, type, arguments);
        }

        /// <summary>
        /// Activate the launched browser, or report the error if it failed to launch
        /// </summary>
        /// <param name="host"></param>
        /// <param name="error"></param>
        private void BrowserLaunched(IAutomationHost host, string error)
        {
            // Any host that is not a Browser, including null, leads to the error dialog. When the
            // host came from the active-recorder path, the error text is empty.
            Browser launchedBrowser = host as Browser;
            if (launchedBrowser != null)
            {
                launchedBrowser.Window.SetActive();
                launchedBrowser.Window.SetFocus();
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Failed to launch the browser. Error: " + error, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Use the CodeDom provider to straight up codegen (one way) the test into a unit test
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void oneWayCodeGen_Click(object sender, EventArgs e)
        {
            // The project's language is read before the selector is shown and drives both
            // generation and the final hand-off to the editor.
            CodeGenerationLanguage language = _editingTest.TestCase.Project.ProjectLanguage;

            UnitTestSelector selector = new UnitTestSelector();
            selector.Show(_editingTest.TestCase, this);
            UnitTestType type = selector.SelectedType;

            // Choosing None in the selector cancels before any code is generated or any reference
            // is added.
            if( type == UnitTestType.None )
                return;

            List<string> requiredReferences;
            CodeMemberMethod method = _editingTest.TestCase.GenerateOneWayCode(
                language, 
                false, 
                type, 
                selector.DataFileName,
                out requiredReferences,
                true);

            // The references reported by generation are added before the null check and before the
            // confirmation. They stay in the project even if the method comes back null or the
            // user answers No.
            foreach (string reference in requiredReferences)
            {
                _testEditorControl.AddReference(
                    _testEditorControl.GetProject(_editingTest.TestCase.Project.ProjectFileFullPath),
                    reference);
            }

            if (method == null)
                return;

            // Tests with coded steps need explicit consent, because the generated unit test may
            // not compile alongside that code.
            if (_editingTest.TestCase.HasCodeBehind)
            {
                var dr = MessageBoxes.ShowDialog(
                    "This test contains coded steps.  Generating a Unit Test from this test may cause some code to not compile properly, please check your code for errors after generation.  Would you like to continue?",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (dr == DialogResult.No)
                    return;
            }

            if (_editingTest.TestCase.IsDataDriven)
            {
                _testEditorControl.AddReference(
                    _testEditorControl.GetProject(_editingTest.TestCase.Project.ProjectFileFullPath),
                    "System.Data");
            }
            // The editor control receives the generated method together with the chosen language
            // and unit test type.
            _testEditorControl.OneWayCodeGen(language, type, method);
        }

        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each Add New item passes only its data type. The creation and the optional bind
            // happen in CreateNewDataSource.
            this.CreateNewDataSource(TestDataType.Excel);
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateNewDataSource(TestDataType.CSVFile);
        }

        private void xMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateNewDataSource(TestDataType.XmlFile);
        }

        private void dataBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateNewDataSource(TestDataType.DataBaseSource);
        }

        private void configRecordBtn_Click(object sender, EventArgs e)
        {
            // The options dialog is modal, so the test explorer container is reconfigured only
            // after it closes, and it then sees any changed Silverlight settings.
            SilverlightOptions options = new SilverlightOptions(_editingTest.TestCase);            
            ModalWindow.Show(options);
            _testEditorControl.TestViewerContainer.TestExplorerContainer.ConfigureContainerForTest(_editingTest.TestCase);
        }

        private void unbindbutton_Click(object sender, EventArgs e)
        {
            // Only the test case's data info is cleared here. The button label is not refreshed by
            // this handler.
            _editingTest.TestCase.DataInfo.Clear();
        }

        private void recordBtn_DropDownOpening(object sender, EventArgs e)
        {
            // The old items are cleared first, so the menu shows only the application instances
            // running when it opens and entries from earlier openings do not pile up.
            this.recordBtn.DropDown.Items.Clear();
            if (!_editingTest.TestCase.IsSilverlightApp)
            {
                // For each running instance, the key is treated as a Window, and the value marks
                // whether it is already a recording browser.
                Dictionary<object, bool> runningApps = Orchestrator.Current.Recorders[TestType.Web].GetRunningApplicationInstances(null);

                foreach (KeyValuePair<object, bool> window in runningApps)
                {
                    Bitmap bitmap = new Bitmap(1, 1); //This trick used to disable the menu icon click action

                    // The caption and handle are copied into locals inside the loop. Each menu
                    // item's lambda therefore connects to its own window handle.
                    Window win = window.Key as Window;
                    string caption = win.Caption;
                    IntPtr handle = win.Handle;
                    IRecorderWindowManager webManager = Orchestrator.Current.Recorders[TestType.Web];

                    ToolStripItem st = this.recordBtn.DropDown.Items.Add(caption, bitmap, (o, args) =>
                    {
                        RecordersController.ConnectToExistingBrowser(handle, BrowserLaunched);

                    });
                    st.ToolTipText = "Connect to this browser instance to record your test actions and verifications.";

                    // Recording browsers get the record icon and an activation tooltip. The one
                    // whose handle matches the web manager's active browser is also shown in bold.
                    if (window.Value)
                    {
                        st.Image = this.recordBtn.Image;
                        st.ToolTipText = "Activate this Recording Browser instance.";

                        if (webManager.IsActive && webManager.Manager.ActiveBrowser.Window.Handle == win.Handle)
                        {
                            st.Font = new Font(st.Font, FontStyle.Bold);
                            st.ToolTipText = "Currently active Recording Browser instance.";
                        }
                    }
                }

                // This item always launches a new Internet Explorer recorder with no argument. It
                // is added only for non-Silverlight tests.
                this.recordBtn.DropDown.Items.Add("Launch new Recording Browser", this.recordBtn.Image, (o, args) =>
                {
                    Orchestrator.Current.Recorder.LaunchNewRecorder(BrowserLaunched, FloatingUIMode.Normal, BrowserType.InternetExplorer, string.Empty);
                });
            }
            // These values are computed every time the menu opens and are captured by the Diagnose
            // item. The mapping is the same as in recordBtn_ButtonClick, so a Silverlight test is
            // diagnosed against its URL or its local directory.
            string arguments = string.Empty;
            BrowserType browserType = BrowserType.InternetExplorer;

            if (_editingTest.TestCase.IsSilverlightApp)
            {
                if (_editingTest.TestCase.SilverlightAppRecordLocal)
                {
                    browserType = BrowserType.SilverlightOutOfBrowser;
                    arguments = _editingTest.TestCase.SilverlightAppLocalDirectory;
                }
                else
                {
                    arguments = _editingTest.TestCase.SilverlightAppWebUrl;
                }
            }
            // The Diagnose item is added for every test type. It always launches a new recorder in
            // Debug floating-UI mode rather than reusing an active one.
            this.recordBtn.DropDown.Items.Add("Diagnose Recorder", Properties.Resources.DebugRecord, (o, args) =>
            {
                Orchestrator.Current.Recorder.LaunchNewRecorder(BrowserLaunched, FloatingUIMode.Debug, browserType, arguments);
            });
        }

        private void dataBindButton_ButtonClick(object sender, EventArgs e)
        {
            // The bind runs first, and the label is refreshed afterward, so the button shows the
            // source that was just chosen.
            DataHelper.BindTest(_editingTest.TestCase, _testEditorControl.IUIProject);
            this.InitData();
        }

        #endregion

        private bool CanCodeGen()
        {
            if (Telerik.Licensing.LicenseManager.TrialMode == true)
            {
                Telerik.Licensing.LicenseManager manager = new Telerik.Licensing.LicenseManager();
                if (manager.CanCodeGenerate())
                    return true;
                return false;
            }
            else
                return true;

        }

        private void CreateNewDataSource(TestDataType type)
        {
            // CreateData reports whether a data source was actually created. Only then is the user
            // offered a bind. Answering Yes binds the test and refreshes the label, and answering
            // No leaves the new source unbound.
            bool gotData = DataHelper.CreateData(type, _testEditorControl.IUIProject);
            if (gotData)
            {
                DialogResult res = MessageBoxes.ShowDialog(
                        "Would you like to now bind this test?",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    DataHelper.BindTest(_editingTest.TestCase, _testEditorControl.IUIProject);
                    this.InitData();
                }
            }
        }
    }
}
