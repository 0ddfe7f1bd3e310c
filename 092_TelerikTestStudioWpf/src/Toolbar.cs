/*
 * Provides the toolbar form that a WPF test editor embeds to act on the test being edited. The
 * form builds its tool strip in the constructor, and the host then calls Register to supply the
 * editor control and the test. Almost every handler reads the two fields Register sets, so
 * Register has to come first. The handlers add a code-behind file, convert steps to a unit test,
 * create, bind or clear data sources, and start or attach WPF recorders. After a binding change,
 * InitData refreshes the data button label from the test's current state.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI;
using Project = ArtOfTest.WebAii.Design.ProjectModel.Project;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using Telerik.Licensing;
using System.Drawing;

namespace Telerik.TestStudio.Wpf
{
    public class Toolbar : Form, IDevToolbar
    {
        /// <summary>
        /// The test being recorded, editted
        /// </summary>
        private IWebAiiTest _editingTest = null;

        /// <summary>
        /// The Test editor control containing me
        /// </summary>
        private ITestEditorControl _testEditorControl = null;

        /// <summary>
        /// Only builds the controls. Both fields stay null until Register runs, so a click before
        /// that would dereference null.
        /// </summary>
        public Toolbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the host editor and test with no null check. A later call replaces both, and the
        /// next click then acts on the new test.
        /// </summary>
        void IDevToolbar.Register(ITestEditorControl testEditorControl, IWebAiiTest webAiiTest)
        {
            _testEditorControl = testEditorControl;
            _editingTest = webAiiTest;
        }

        /// <summary>
        /// Exposes the designer-built strip so the host can place it in its own UI instead of
        /// showing this form.
        /// </summary>
        VsToolStrip IDevToolbar.VsToolStrip
        {
            get { return this.vsToolStrip1; }
        }

        #region Data Bind / Reset
        /// <summary>
        /// The label has three cases. A test that isn't data driven shows "(none)" and disables
        /// UnBind. A built-in grid shows "BuiltInGrid" and leaves UnBind's Enabled state as it was.
        /// Any other data-driven test shows its DataSource name and enables UnBind.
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
        #endregion //Data Bind / Reset

        #region Create Codebehind
        /// <summary>
        /// Creates the code-behind and opens it in the editor. A data-driven test also gets a
        /// System.Data reference in the project found through its project file path.
        /// </summary>
        private void addCodeBehind_Click(object sender, EventArgs e)
        {
            _editingTest.CreateCodeBehind();
            _editingTest.TestCode.Activate();

            if (_editingTest.TestCase.IsDataDriven)
            {
                _testEditorControl.AddReference(
                _testEditorControl.GetProject((_editingTest.TestCase.Project as Project).ProjectFileFullPath), "System.Data");
            }
        }
        #endregion

        #region Launch Recorder
        /// <summary>
        /// An empty WpfAppPath means recording can't start. The split-button drop-down is closed,
        /// and the configuration dialog is shown in its place.
        /// </summary>
        private void recordBtn_ButtonClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_editingTest.TestCase.WpfAppPath))
            {
                recordBtn.DropDown.Close();
                ConfigureApplication conTool = new ConfigureApplication(_editingTest.TestCase);
                ModalWindow.Show(conTool);
            }
            else
            {
                // The emptiness check uses WpfAppPath, but the launch gets ExpandedWpfAppPath.
                // Success or failure is reported later through ApplicationLaunched.
                Orchestrator.Current.Recorders[TestType.Wpf].EnsureActiveRecorder(
                    new Action<ArtOfTest.Common.IAutomationHost, string>(ApplicationLaunched), _editingTest.TestCase.ExpandedWpfAppPath);
            }
        }

        /// <summary>
        /// Opens the configuration dialog every time, even when a path is already set, so the user
        /// can change it.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ConfigureApplication conTool = new ConfigureApplication(_editingTest.TestCase);
            ModalWindow.Show(conTool);
        }
        #endregion //Launch Recorder

        #region Code Gen

        /// <summary>
        /// The conversion runs in this order: pick the project language, ask for the unit test
        /// type, generate the method, and add the references it needs. The user then confirms if
        /// coded steps exist. Last, the method goes to the editor.
        /// </summary>
        private void oneWayCodeGen_Click(object sender, EventArgs e)
        {
            CodeGenerationLanguage language =
                (_editingTest.TestCase as TestBase).Project.ProjectLanguage;

            // Determine Unit Test Type
            UnitTestSelector unitSelector = new UnitTestSelector();

            // SelectedType is read as soon as Show returns. A None value is treated as the user
            // cancelling.
            unitSelector.Show(_editingTest.TestCase, this);

            UnitTestType unitType = unitSelector.SelectedType;

            if (unitType == UnitTestType.None)
                // User Cancelled
                return;


            List<string> references;

            // Generate Code
            CodeMemberMethod testMethod =
                _editingTest.TestCase.GenerateOneWayCode(language, false, unitType, unitSelector.DataFileName, out references, true);

            // These references are added before the null check and before the confirmation. A null
            // method or a "No" answer still leaves them in the project.
            foreach (string reference in references)
            {
                _testEditorControl.AddReference(
                    _testEditorControl.GetProject(
                    (_editingTest.TestCase.Project as Project).ProjectFileFullPath),
                    reference);
            }

            // A null method means nothing was generated, so the confirmation and the hand-off are
            // skipped.
            if (testMethod == null)
                return;

            // Confirmation
            DialogResult result;
            // The warning only appears when coded steps exist. A test without code-behind goes
            // straight to generation.
            if (_editingTest.TestCase.HasCodeBehind)
            {
                result = MessageBoxes.ShowDialog(
                    "This test contains coded steps.  Generating a Unit Test from this test " +
                    "may cause some code to not compile properly, please check your code for errors after generation." +
                    "  Would you like to continue?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // User answered NO
                if (result == DialogResult.No)
                    return;
            }

            // Data-driven tests get System.Data in addition to the references the generator
            // returned.
            if (_editingTest.TestCase.IsDataDriven)
            {
                _testEditorControl.AddReference(
                    _testEditorControl.GetProject(
                    (_editingTest.TestCase.Project as Project).ProjectFileFullPath),
                    "System.Data");
            }

            // Hands the generated method to the editor, which writes it out in the project's
            // language and unit test format.
            _testEditorControl.OneWayCodeGen(language, unitType, testMethod);
        }

        #endregion //Code Gen

        #region Create New Data Source
        /// <summary>
        /// These four menu handlers each map one Add New item to its TestDataType and share
        /// CreateNewDataSource.
        /// </summary>
        private void excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewDataSource(TestDataType.Excel);
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewDataSource(TestDataType.CSVFile);
        }

        private void xMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewDataSource(TestDataType.XmlFile);
        }

        private void dataBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewDataSource(TestDataType.DataBaseSource);
        }

        #endregion //Create New Data Ssuorce

        #region Reset Data Source

        /// <summary>
        /// Clears the test's data binding. InitData isn't called here, so the button label keeps
        /// its current text until the next refresh.
        /// </summary>
        private void unbindbutton_Click(object sender, EventArgs e)
        {
            _editingTest.TestCase.DataInfo.Clear();
        }
        #endregion //Reset Data Source

        #region Private Methods

        /// <summary>
        /// Callback for every launch or connect request in this form. A null host means failure,
        /// and the error text is written to the recording trace. A non-null host gets its window
        /// focused.
        /// </summary>
        private void ApplicationLaunched( ArtOfTest.Common.IAutomationHost host, string error)
        {
            if (host == null)
            {
                TraceInfo.Recording.WriteLine(
                    "Error launching the recorder. Error: " + error);
            }
            else
            {
                host.SetWindowFocus();
            }

            return;
        }

        #endregion //Private Methods

        #region Drop Down Items
        /// <summary>
        /// The drop-down is rebuilt each time it opens, so the instance list matches what is
        /// running now. An empty app path closes the drop-down and opens the configuration dialog,
        /// the same as the button click.
        /// </summary>
        void recordBtn_DropDownOpening(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_editingTest.TestCase.WpfAppPath))
            {
                recordBtn.DropDown.Close();
                ConfigureApplication conTool = new ConfigureApplication(_editingTest.TestCase);
                ModalWindow.Show(conTool);
            }
            else
            {
                // Clear Items
                this.recordBtn.DropDown.Items.Clear();

                // Add Each existing Recording Application
                Dictionary<object, bool> applications =
                    Orchestrator.Current.Recorders[TestType.Wpf].GetRunningApplicationInstances(this._editingTest.TestCase.ExpandedWpfAppPath);

                ToolStripItem item = null;
                Image img;

                //Iterate recording app model collection
                foreach (var kv in applications)
                {
                    // Blank placeholder image
                    img = new Bitmap(1, 1);

                    // proc is declared inside the loop, so each item's delegate captures its own
                    // instance and process ID.
                    ArtOfTest.WebAii.Wpf.ProcessViewModel proc = kv.Key as ArtOfTest.WebAii.Wpf.ProcessViewModel;

                    // Attach
                    item = this.recordBtn.DropDown.Items.Add(proc.DisplayText, img,
                        delegate(object o, EventArgs args)
                        {
                            // Attaches to the running process by ID instead of launching a new
                            // one. The result comes back through ApplicationLaunched.
                            RecordersController.ConnectToExistingApplication(
                                proc.ProcessID, new Action<ArtOfTest.Common.IAutomationHost, string>(ApplicationLaunched));
                        }
                    );

                    // This default tooltip is overwritten below for instances marked true, and
                    // again for the active one.
                    item.ToolTipText = "Connect to this application instance to record your test actions and verifications.";

                    // A true value marks an instance already known to the WPF recorder. It gets
                    // the record image and an "activate" tooltip.
                    if (kv.Value)
                    {
                        item.Image = this.recordBtn.Image;
                        item.ToolTipText = "Activate this Recording Application instance.";

                        // Mark currently active recorder in bold.
                        if (Orchestrator.Current.Recorder.IsActive &&
                            Orchestrator.Current.Recorders[TestType.Wpf].Manager.ActiveApplication.Pid ==
                            proc.ProcessID)
                        {
                            // Bold goes only to the instance whose PID equals the active recorder
                            // application's PID, and only while the recorder is active.
                            item.Font = new Font(item.Font, FontStyle.Bold);
                            item.ToolTipText = "Currently active Recording Application instance.";
                        }
                    }
                }

                // Add New Recorder (horizontal)
                this.recordBtn.DropDown.Items.Add(
                    "Launch new Recording Application",
                    this.recordBtn.Image,
                    delegate(object o, EventArgs args)
                    {
                        // The launch path comes from the orchestrator's active test, cast to Test,
                        // not from _editingTest.
                        Orchestrator.Current.Recorders[TestType.Wpf].LaunchNewRecorder(
                            new Action<ArtOfTest.Common.IAutomationHost, string>(ApplicationLaunched),
                        FloatingUIMode.Normal, BrowserType.NativeApp, 
                        ((Test)Orchestrator.Current.ActiveTest).ExpandedWpfAppPath );
                    }
                );

                // Add New Recorder (vertical)
                this.recordBtn.DropDown.Items.Add(
                    "Launch new Recording Application",
                    global::Telerik.TestStudio.Wpf.Properties.Resources.DebugRecord,
                    delegate(object o, EventArgs args)
                    {
                        // This second entry makes the same launch call and differs only in its
                        // image.
                        Orchestrator.Current.Recorders[TestType.Wpf].LaunchNewRecorder(
                            new Action<ArtOfTest.Common.IAutomationHost, string>(ApplicationLaunched),
                        FloatingUIMode.Normal, BrowserType.NativeApp,
                        ((Test)Orchestrator.Current.ActiveTest).ExpandedWpfAppPath );
                    }
                );
            }
        }

        #endregion // Drop Down Items

        #region Bind Data
        /// <summary>
        /// Binds through DataHelper, then calls InitData so the label and UnBind state reflect the
        /// new binding.
        /// </summary>
        private void dataBindButton_ButtonClick(object sender, EventArgs e)
        {
            DataHelper.BindTest(this._editingTest.TestCase, this._testEditorControl.IUIProject);
            this.InitData();

        }
        #endregion //Bind Data

        #region Code Generation // License Checks
        // Method that returns a boolean depending on: 1) if the actual license is TRIAL or not
        // 2) If the license is TRIAL, then calls the CanCodeGenerate method from LicenseManager
        private bool CanCodeGen()
        {
            // We have to check if the Software License is Trial Mode or not
            if (LicenseManager.TrialMode)
            {
                // Create instance from license manager
                LicenseManager TLM = new LicenseManager();

                // Only reached in trial mode. A new LicenseManager is created on each call, and
                // its CanCodeGenerate decides the result. Outside trial mode the method returns
                // true.
                if (TLM.CanCodeGenerate())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        #endregion //Code Generation // License Checks

        #region Private Methods

        /// <summary>
        /// Prompts to bind only when CreateData returns true. "Yes" follows the same
        /// bind-then-refresh path as the data button click.
        /// </summary>
        private void CreateNewDataSource(TestDataType type)
        {
            if (DataHelper.CreateData(type, this._testEditorControl.IUIProject))
            {
                // Ask test engineer if they want to bind the test
                DialogResult result = MessageBoxes.ShowDialog(
                    "Would you like to now bind this test?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Binding without InitData would leave the label showing the old source.
                    DataHelper.BindTest(this._editingTest.TestCase, this._testEditorControl.IUIProject);
                    this.InitData();
                }
            }
        }

        #endregion // Private Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Dispose only disposes this container when it isn't null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private VsToolStrip vsToolStrip1;
        private ToolStripButton addCodeBehind;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton oneWayCodeGen;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSplitButton dataBindButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSplitButton recordBtn;
        private ToolStripMenuItem addNewToolStripMenuItem;
        private ToolStripMenuItem excelToolStripMenuItem;
        private ToolStripMenuItem cSVToolStripMenuItem;
        private ToolStripMenuItem xMLToolStripMenuItem;
        private ToolStripMenuItem dataBaseToolStripMenuItem;
        private ToolStripMenuItem unbindbutton;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton1;

        /// <summary>
        /// Standard form disposal: managed components are released only when disposing is true,
        /// then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order in the AddRange array sets the left-to-right order of toolbar items. The
        /// initial "(none)" text matches InitData's unbound case. Layout is suspended while the
        /// items are configured and resumed at the end, so it is computed once.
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
            this.recordBtn = new ToolStripSplitButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButton1 = new ToolStripButton();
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
                this.recordBtn,
                this.toolStripSeparator4,
                this.toolStripButton1});
            this.vsToolStrip1.Location = new Point(0, 0);
            this.vsToolStrip1.Name = "vsToolStrip1";
            this.vsToolStrip1.Size = new Size(450, 25);
            this.vsToolStrip1.TabIndex = 0;
            this.vsToolStrip1.Text = "vsToolStrip1";
            // 
            // addCodeBehind
            // 
            this.addCodeBehind.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.addCodeBehind.Image = global::Telerik.TestStudio.Wpf.Properties.Resources.add_code_behind;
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
            this.oneWayCodeGen.Image = global::Telerik.TestStudio.Wpf.Properties.Resources.OneWayCodeGen;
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
            this.dataBindButton.Image = global::Telerik.TestStudio.Wpf.Properties.Resources.datadriven;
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
            this.addNewToolStripMenuItem.Size = new Size(123, 22);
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
            this.unbindbutton.Size = new Size(123, 22);
            this.unbindbutton.Text = "UnBind";
            this.unbindbutton.Click += new EventHandler(this.unbindbutton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // recordBtn
            // 
            this.recordBtn.Image = global::Telerik.TestStudio.Wpf.Properties.Resources.RecordHS;
            this.recordBtn.ImageTransparentColor = Color.Magenta;
            this.recordBtn.Name = "recordBtn";
            this.recordBtn.Size = new Size(76, 22);
            this.recordBtn.Text = "Record";
            this.recordBtn.ButtonClick += new EventHandler(this.recordBtn_ButtonClick);
            this.recordBtn.DropDownOpening += new EventHandler(this.recordBtn_DropDownOpening);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Telerik.TestStudio.Wpf.Properties.Resources.WpfLogo;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "Configure WPF Application";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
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

        #endregion

    }
}
