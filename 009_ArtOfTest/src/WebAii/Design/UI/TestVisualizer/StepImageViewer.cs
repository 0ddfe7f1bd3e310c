/*
 * User control that shows a test's steps as a storyboard of thumbnails on the left, with the
 * selected step's full image and description on the right. Initialize loads the test's resources,
 * adds one thumbnail per existing step and then listens to the step list, so later additions and
 * deletions keep the thumbnails at the same positions as their steps. Selecting a thumbnail loads
 * that step's image into the picture box. Detach removes the listener and cleans the test's
 * resources; Dispose calls it only when a test has been set, so Initialize must run before Detach.
 */
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design.Properties;


namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    internal class StepImageViewer : UserControl
    {
        private Test _test;
        /// <summary>
        /// A shared placeholder bitmap that this control never disposes, which is why the selection
        /// handler compares against it before disposing the current background.
        /// </summary>
        static Bitmap EMPTY_WATERMARK = Properties.Resources.EmptyRecorderBW;

        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private PictureBox selectedStep;
        private ImageList stepsImageList;
        private SplitContainer splitContainer2;
        private TextBox stepDescription;
        private ListView storyboardImagesList;


        public StepImageViewer()
        {
            InitializeComponent();

            this.storyboardImagesList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(storyboardImagesList_ItemSelectionChanged);
        }

        public void Initialize(Test test)
        {
            _test = test;
            _test.Resources.LoadResources();

            ClearSelectedImage();

            if (_test.Steps.Count > 0)
            {
                for (int i = 0; i < _test.Steps.Count; i++)
                {
                    AddStep(i);
                }
            }

            // Subscribing after the initial fill means the handler sees only later changes; from
            // here on, list positions match step indices.
            _test.Steps.ListChanged += new ListChangedEventHandler(Steps_ListChanged);
        }

        public void Detach()
        {
            _test.Steps.ListChanged -= new ListChangedEventHandler(Steps_ListChanged);
            _test.Resources.CleanResources();
        }

        private void ClearSelectedImage()
        {
            selectedStep.Image = null;
            selectedStep.BackgroundImage = EMPTY_WATERMARK;
            selectedStep.BackgroundImageLayout = ImageLayout.Center;
            stepDescription.Text = "";
        }

        private void AddStep(int index)
        {
            // The list position equals the step index because the thumbnail is inserted at the
            // same index; for example, a step added at index 2 becomes the third item.
            AutomationStep step = (AutomationStep)_test.Steps[index];

            StepImageThumbnail newStepItem = new StepImageThumbnail(step);
            this.storyboardImagesList.BeginUpdate();
            // Temporarily switch to List View to allow
            // for efficient adding of images to the
            // appropriate ImageList

            View currentView = this.storyboardImagesList.View;
            this.storyboardImagesList.View = View.Details;

            // The image is registered under the thumbnail's key so that deletion can remove it by
            // that key; the thumbnail gives up its own copy with ReleaseImage afterwards.
            this.stepsImageList.Images.Add(newStepItem.Key, newStepItem.Image);

            this.storyboardImagesList.Items.Insert(index, newStepItem);
            
            // Change the view back to the way it was
            this.storyboardImagesList.View = currentView;
            this.storyboardImagesList.EndUpdate();

            newStepItem.ReleaseImage();
        }

        void storyboardImagesList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                StepImageThumbnail imageItem = (StepImageThumbnail)e.Item;
                
                AutomationStep step = imageItem.Step;

                System.IO.Stream imgStream = step.GetImage();
                
                // The previous full-size image is disposed unless it is absent or is the shared
                // watermark, because disposing the watermark would break every later use of it.
                if (selectedStep.BackgroundImage != EMPTY_WATERMARK && selectedStep.BackgroundImage != null)
                {
                    selectedStep.BackgroundImage.Dispose();
                    selectedStep.BackgroundImage = null;
                }

                // When the step has no image and the thumbnail is not generic, the background
                // stays null after the disposal above, so the box shows nothing.
                if (imgStream != null)
                {
                    selectedStep.BackgroundImage = new Bitmap(imgStream);
                    selectedStep.BackgroundImageLayout = ImageLayout.Zoom;
                }
                else if (imageItem.IsGeneric)
                {
                    selectedStep.BackgroundImage = EMPTY_WATERMARK;
                }

                // For example, step 3, enabled, described as "Click Login", shows "3. [Enabled] -
                // Click Login".
                stepDescription.Text = string.Format("{0}. [{1}] - {2}", step.Order, (step.Enabled ? "Enabled" : "Disabled"), step.Description);
            }
        }

        void Steps_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only item additions and deletions are handled; any other change type leaves the
            // storyboard untouched.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                AddStep(e.NewIndex);
            }
            else if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // The thumbnail is read before removal because its key is needed to drop the
                // matching image from the image list.
                StepImageThumbnail thumb = (StepImageThumbnail)storyboardImagesList.Items[e.NewIndex];
                
                this.storyboardImagesList.BeginUpdate();

                // Temporarily switch to List View to allow
                // for efficient removing of images to the
                // appropriate ImageList

                View currentView = this.storyboardImagesList.View;
                this.storyboardImagesList.View = View.Details;

                this.storyboardImagesList.Items.RemoveAt(e.NewIndex);
                this.stepsImageList.Images.RemoveByKey(thumb.Key);

                // Change the view back to the way it was
                this.storyboardImagesList.View = currentView;
                this.storyboardImagesList.EndUpdate();

                // When the last step is deleted, the right pane falls back to the watermark and an
                // empty description.
                if (_test.Steps.Count == 0)
                {
                    ClearSelectedImage();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
                // Detach dereferences _test, so it runs only when Initialize has set a test.
                if (_test != null)
                {
                    Detach();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new SplitContainer();
            this.groupBox1 = new GroupBox();
            this.storyboardImagesList = new ListView();
            this.stepsImageList = new ImageList(this.components);
            this.groupBox2 = new GroupBox();
            this.splitContainer2 = new SplitContainer();
            this.selectedStep = new PictureBox();
            this.stepDescription = new TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedStep)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel1.Margin = new Padding(5);
            this.splitContainer1.Panel1.Padding = new Padding(10);
            this.splitContainer1.Panel1MinSize = 260;
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Margin = new Padding(5);
            this.splitContainer1.Panel2.Padding = new Padding(10);
            this.splitContainer1.Size = new Size(697, 627);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.storyboardImagesList);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(5);
            this.groupBox1.Size = new Size(240, 607);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Storyboard";
            // 
            // storyboardImagesList
            // 
            this.storyboardImagesList.AutoArrange = false;
            this.storyboardImagesList.BorderStyle = BorderStyle.None;
            this.storyboardImagesList.Cursor = Cursors.Hand;
            this.storyboardImagesList.Dock = DockStyle.Fill;
            this.storyboardImagesList.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.storyboardImagesList.LabelWrap = false;
            this.storyboardImagesList.LargeImageList = this.stepsImageList;
            this.storyboardImagesList.Location = new Point(5, 18);
            this.storyboardImagesList.Margin = new Padding(0);
            this.storyboardImagesList.Name = "storyboardImagesList";
            this.storyboardImagesList.ShowItemToolTips = true;
            this.storyboardImagesList.Size = new Size(230, 584);
            this.storyboardImagesList.SmallImageList = this.stepsImageList;
            this.storyboardImagesList.TabIndex = 0;
            this.storyboardImagesList.TileSize = new Size(160, 110);
            this.storyboardImagesList.UseCompatibleStateImageBehavior = false;
            // 
            // stepsImageList
            // 
            this.stepsImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.stepsImageList.ImageSize = new Size(160, 110);
            this.stepsImageList.TransparentColor = Color.Transparent;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.splitContainer2);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(10, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(20, 20, 20, 40);
            this.groupBox2.Size = new Size(413, 607);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Step";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new Point(20, 33);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.selectedStep);
            this.splitContainer2.Panel1.Padding = new Padding(5);
            this.splitContainer2.Panel2.AccessibleName = "";
            this.splitContainer2.Panel2.BackColor = Color.White;
            this.splitContainer2.Panel2.Controls.Add(this.stepDescription);
            this.splitContainer2.Panel2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.splitContainer2.Panel2.Padding = new Padding(0, 5, 0, 0);
            this.splitContainer2.Panel2.Tag = "";
            this.splitContainer2.Size = new Size(373, 534);
            this.splitContainer2.SplitterDistance = 504;
            this.splitContainer2.TabIndex = 2;
            // 
            // selectedStep
            // 
            this.selectedStep.BackgroundImageLayout = ImageLayout.Center;
            this.selectedStep.Dock = DockStyle.Fill;
            this.selectedStep.InitialImage = null;
            this.selectedStep.Location = new Point(5, 5);
            this.selectedStep.Name = "selectedStep";
            this.selectedStep.Padding = new Padding(5);
            this.selectedStep.Size = new Size(363, 494);
            this.selectedStep.SizeMode = PictureBoxSizeMode.Zoom;
            this.selectedStep.TabIndex = 0;
            this.selectedStep.TabStop = false;
            // 
            // stepDescription
            // 
            this.stepDescription.BackColor = Color.White;
            this.stepDescription.BorderStyle = BorderStyle.None;
            this.stepDescription.Dock = DockStyle.Fill;
            this.stepDescription.Font = new Font("Consolas", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.stepDescription.Location = new Point(0, 5);
            this.stepDescription.Name = "stepDescription";
            this.stepDescription.ReadOnly = true;
            this.stepDescription.Size = new Size(373, 18);
            this.stepDescription.TabIndex = 0;
            this.stepDescription.TextAlign = HorizontalAlignment.Center;
            // 
            // StepImageViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "StepImageViewer";
            this.Size = new Size(697, 627);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectedStep)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
