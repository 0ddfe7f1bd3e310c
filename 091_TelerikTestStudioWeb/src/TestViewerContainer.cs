/*
 * Lays out three views of one test as Windows Forms tabs: the WPF explorer container and
 * storyboard visualizer hosted through ElementHost, and the data viewer directly. Initialize loads
 * the same test into all three and relays data changes as TestChanged; ShutDown and Dispose
 * release the visualizer and data viewer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace  Telerik.TestStudio.Web
{
    internal class TestViewerContainer : UserControl, ITestViewerContainer
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPage2;
        private TestDataViewer testDataViewer1;
        private TabPage tabPage3;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private TestVisualizer testVisualizer1;
        private TabPage tabPage1;
        private TestExplorerContainer testExplorerContainer1;
        private System.Windows.Forms.Integration.ElementHost elementHost2;
        public event EventHandler TestChanged;

        public TestViewerContainer()
        {
            InitializeComponent();           
        }

        public void Initialize(Test test)
        {
            this.testDataViewer1.LoadTest(test);
            this.testDataViewer1.DataChanged += new EventHandler(testDataViewer1_DataChanged);
            // The explorer is bound by sending BindScenario through its controller, the same
            // command path used for user commands.
            this.testExplorerContainer1.TestExplorerView.Controller.ExecuteCommand(ArtOfTest.WebAii.Design.UI.TestExplorerCommands.BindScenario, test);
            this.testVisualizer1.Initialize(test);
            
        }

        /// <summary>
        /// Re-raises the data viewer's change as TestChanged, with this container as sender.
        /// </summary>
        void testDataViewer1_DataChanged(object sender, EventArgs e)
        {
            if (this.TestChanged != null)
                this.TestChanged(this, e);
        }

        public int SelectedTabIndex
        {
            get
            {
                return tabControl1.SelectedIndex;
            }
            set
            {
                // Indexes follow the order pages are added: 0 Steps, 1 Storyboard, 2 Data.
                tabControl1.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Lets go of the test: the storyboard stops following it and the data viewer unbinds.
        /// </summary>
        public void ShutDown()
        {
            this.testVisualizer1.ShutDown();
            this.testDataViewer1.UnBind();
        }

        /// <summary>
        /// Gets a reference to the underlying test explorer user control.
        /// </summary>
        public ITestExplorerContainer TestExplorerContainer
        {
            get
            {
                return testExplorerContainer1;
            }
        }

        /// <summary>
        /// Releases the designer components, stops the storyboard, detaches the data viewer and
        /// disposes the storyboard host before the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }


            // These teardown calls run only when disposing is true.
            if(disposing && this.testVisualizer1 != null)
                this.testVisualizer1.ShutDown();

            if(disposing && this.testDataViewer1 != null)
                this.testDataViewer1.Detach();

            if(disposing && this.elementHost1 != null)
                this.elementHost1.Dispose();



            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.testExplorerContainer1 = new Telerik.TestStudio.Web.TestExplorerContainer();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.testVisualizer1 = new ArtOfTest.WebAii.Design.UI.TestVisualizer.TestVisualizer();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.testDataViewer1 = new ArtOfTest.WebAii.Design.UI.TestVisualizer.TestDataViewer();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(42, 18);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(612, 484);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.elementHost2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(604, 458);
			this.tabPage1.TabIndex = 3;
			this.tabPage1.Text = "Steps";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// elementHost2
			// 
			this.elementHost2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost2.Location = new System.Drawing.Point(0, 0);
			this.elementHost2.Margin = new System.Windows.Forms.Padding(0);
			this.elementHost2.Name = "elementHost2";
			this.elementHost2.Size = new System.Drawing.Size(604, 458);
			this.elementHost2.TabIndex = 0;
			this.elementHost2.Text = "elementHost2";
			this.elementHost2.Child = this.testExplorerContainer1;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.elementHost1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(604, 458);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Storyboard";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// elementHost1
			// 
			this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost1.Location = new System.Drawing.Point(0, 0);
			this.elementHost1.Name = "elementHost1";
			this.elementHost1.Size = new System.Drawing.Size(604, 458);
			this.elementHost1.TabIndex = 0;
			this.elementHost1.Text = "elementHost1";
			this.elementHost1.Child = this.testVisualizer1;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.testDataViewer1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(604, 458);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Data";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// testDataViewer1
			// 
			this.testDataViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.testDataViewer1.Location = new System.Drawing.Point(0, 0);
			this.testDataViewer1.Margin = new System.Windows.Forms.Padding(0);
			this.testDataViewer1.Name = "testDataViewer1";
			this.testDataViewer1.Size = new System.Drawing.Size(604, 458);
			this.testDataViewer1.TabIndex = 0;
			// 
			// TestViewerContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TestViewerContainer";
			this.Size = new System.Drawing.Size(612, 484);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);
			

        }

    }
}
