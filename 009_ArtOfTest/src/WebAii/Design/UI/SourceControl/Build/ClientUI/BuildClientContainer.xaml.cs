/*
 * A modal dialog for picking a TFS project, build definition and build, whose OK button reads
 * "Publish". Constructing it connects to the server, fills the project tree and wires handlers.
 * Choosing a project loads its definitions, choosing a definition queries its builds into
 * buildDet, and the filter combo narrows that list by finish time. A grid button swaps the dialog
 * content for a BuildDetailControl until it raises Close. On OK, OnPrePrompt validates the
 * selection into publishInfo, which PublishInfo exposes only when complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls.GridView;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.Common.SourceControl.Build.Client;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI.SourceControl.Build.ClientUI
{
    /// <summary>
    /// Interaction logic for BuildClientContainer.xaml
    /// </summary>
    public partial class BuildClientContainer : ModalDialogContentBase
    {
        #region Private fields
        private ServerInfo srvInfo = null;
        private Dictionary<string, string> publishInfo = null;
        /// <summary>
        /// Holds the builds from the last queried definition; ApplyFilter always works from this
        /// full list, so changing the filter needs no new query.
        /// </summary>
        private List<IBuildDet> buildDet = new List<IBuildDet>();
        #endregion

        #region Internal constructors
        internal BuildClientContainer(ServerInfo info)
        {
            InitializeComponent();
            srvInfo = info;
            ConnectToServer();
            InitiateChildControls();
        }

        /// <summary>
        /// Used when a remote path is known: after the usual setup it preselects the project named
        /// by that path and hides the tree.
        /// </summary>
        internal BuildClientContainer(IServerInfo info, string remotePath)
        {
            InitializeComponent();
            srvInfo = info as ServerInfo;
            ConnectToServer();
            InitiateChildControls();
            SelectCurrentProject(ResolveRemotePath(remotePath));
        }
        #endregion

        #region Properties
        public IBuildClientManager BuildManager { get; private set; }
        
        /// <summary>
        /// Returns null until OnPrePrompt has collected all four entries (project, buildId,
        /// platform, flavor); a dictionary left partly filled by a failed validation also reads as
        /// null.
        /// </summary>
        public Dictionary<string, string> PublishInfo
        {
            get
            {
                if(publishInfo != null)
                {
                    if(publishInfo.Count == 4)
                        return publishInfo;
                    else
                        return null;
                }
                return publishInfo;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Returns early when ConnectToServer left BuildManager null, so the tree stays empty and
        /// no handlers are attached.
        /// </summary>
        protected virtual void InitiateChildControls()
        {
            if (BuildManager == null)
                return;
            allProjectsTree.ItemsSource = BuildManager.GetAllSourceControlProjects();
            this.allProjectsTree.SelectionChanged += new SelectionChangedEventHandler(allProjectsTree_SelectionChanged);
            this.buttonColumn.ButtonClicked += new RoutedEventHandler(buttonColumn_ButtonClicked);
        }

        /// <summary>
        /// The details control replaces this dialog's Content; container stays in its field so
        /// detailControl_Close can put it back.
        /// </summary>
        protected virtual void ViewBuildDetails(IBuildDet build)
        {
            container.Visibility = Visibility.Hidden;

            BuildDetailControl details = new BuildDetailControl(build);
            details.Close += new RoutedEventHandler(detailControl_Close);
            
            this.Content = details;
        }

        /// <summary>
        /// Connects to TFS server.
        /// </summary>
        protected virtual void ConnectToServer()
        {
            string error;
            ITestStudioSourceControl server =
                    SourceControlFactory.GetServer(SourceControlType.TFS, out error, new Guid(), null);
            // On failure the factory's error text is shown and BuildManager stays null, which
            // InitiateChildControls checks.
            if (server == null)
            {
                MessageBoxes.ShowErrorDialog(error, MessageBoxButtons.OK);
                return;
            }
            server.ConnectToServer(srvInfo, null, true);
            BuildManager = server.BuildClientManager;
        }

        /// <summary>
        /// Returns the segment between the first and second "/": for example "root/Sales/Tests"
        /// splits into root, Sales and Tests and yields "Sales". A path with no "/" makes t[1]
        /// throw.
        /// </summary>
        protected virtual string ResolveRemotePath(string path)
        {
            string[] t = path.Split('/');
            return t[1];
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Called when the visual appearance of this control is updated and is about to be rendered.
        /// </summary>
        /// <param name="drawingContext">Drawing Context for the rendered area.</param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Resets any Wait cursor left by the selection handlers each time the dialog renders.
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns false on Cancel and after all four values are gathered; each validation failure
        /// shows a message and returns true. publishInfo is rebuilt on every non-cancel call, so
        /// entries from an earlier attempt do not carry over, while Cancel leaves it as it was.
        /// </summary>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.Cancel)
                return false;

            publishInfo = new Dictionary<string, string>();
            if(allProjectsTree.SelectedItem != null)
            {
                ISourceProject proj = (ISourceProject)allProjectsTree.SelectedItem;
                publishInfo.Add("project", proj.Name);
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Please select project from the project's tree.");
                return true;
            }
            
            // Keys are added in the order project, buildId, platform, flavor. A missing Platform
            // or Flavor stops after two or three entries, which PublishInfo treats as incomplete.
            if (allBuildsGrid.SelectedItem != null)
            {
                IBuildDet build = (IBuildDet)allBuildsGrid.SelectedItem;
                publishInfo.Add("buildId", build.BuildNumber);
                if (string.IsNullOrEmpty(build.Platform))
                {
                    MessageBoxes.ShowErrorDialog("Build is missing 'Platform'.");
                    return true;
                }
                publishInfo.Add("platform", build.Platform);
                if (string.IsNullOrEmpty(build.Flavor))
                {
                    MessageBoxes.ShowErrorDialog("Build is missing 'Flavor'.");
                    return true;
                }
                publishInfo.Add("flavor", build.Flavor);
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Please select build from the build's list");
                return true;
            }
            
            return false;
        }

        public override string Title
        {
            get
            {
                return "Select Build";
            }
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
            {
                return "Publish";
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The sender is the RadButton made by GridViewButtonColumn. It sits in a GridViewCell
        /// whose row item is the build shown on that row.
        /// </summary>
        private void buttonColumn_ButtonClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            GridViewCell parent = ((Telerik.Windows.Controls.RadButton)sender).Parent as GridViewCell;
            
            ViewBuildDetails((IBuildDet)parent.ParentRow.Item);
        }

        private void allProjectsTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            Mouse.OverrideCursor = Cursors.Wait;

            ISourceProject proj = (ISourceProject)allProjectsTree.SelectedItem;
            IBuildDef[] buildDefs = BuildManager.GetBuildDefinitions(proj);
            // Both combo handlers are detached before ItemsSource changes, so replacing the items
            // does not run them against the previous project's data. Detaching before reattaching
            // also keeps each handler attached once, however many projects are picked.
            allDefinitionsCombo.SelectionChanged -= new SelectionChangedEventHandler(allDefinitionsCombo_SelectionChanged);
            filterCombo.SelectionChanged -= new SelectionChangedEventHandler(filterCombo_SelectionChanged);
            if (buildDefs.Count() != 0)
            {
                allDefinitionsCombo.ItemsSource = buildDefs;
                allDefinitionsCombo.IsEnabled = true;
                allDefinitionsCombo.SelectionChanged += new SelectionChangedEventHandler(allDefinitionsCombo_SelectionChanged);
                filterCombo.SelectionChanged += new SelectionChangedEventHandler(filterCombo_SelectionChanged);
            }
            else
            {
                // With no definitions the builds grid is cleared, and the combos stay without
                // handlers until a project with definitions is chosen.
                allDefinitionsCombo.IsEnabled = false;
                allBuildsGrid.ItemsSource = null;
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void allDefinitionsCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            Mouse.OverrideCursor = Cursors.Wait;

            IBuildDef buildDef = (IBuildDef)allDefinitionsCombo.SelectedItem;
            
            buildDet = buildDef.QueryBuilds();
            // When the query returns no builds, the grid and the filter keep their current state.
            if(buildDet.Count != 0)
            {
                filterCombo.IsEnabled = true;
                allBuildsGrid.Visibility = Visibility.Visible;
                allBuildsGrid.ItemsSource = ApplyFilter();
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void detailControl_Close(object sender, RoutedEventArgs e)
        {
            this.Content = container;
            container.Visibility = Visibility.Visible;
        }

        private void filterCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            allBuildsGrid.ItemsSource = ApplyFilter();
        }

        /// <summary>
        /// Index 1 keeps builds finished during the previous calendar day: with Today at midnight
        /// of day D, FinishTime must be after midnight of D-1 and no later than midnight of D.
        /// Indexes 2 to 5 keep builds finished within the last 24 hours, 48 hours, 7 days and 14
        /// days, counted back from now. Any other index, including 0 and -1, returns buildDet
        /// itself unfiltered.
        /// </summary>
        private List<IBuildDet> ApplyFilter()
        {
            if(filterCombo.SelectedIndex == 1)
            {
                return buildDet.AsQueryable().Where(b => b.FinishTime <= DateTime.Today && b.FinishTime > DateTime.Today.AddDays(-1)).ToList();
            }
            else if (filterCombo.SelectedIndex == 2)
            {
                return buildDet.AsQueryable().Where(b => b.FinishTime <= DateTime.Now && b.FinishTime > DateTime.Now.AddHours(-24)).ToList();
            }
            else if (filterCombo.SelectedIndex == 3)
            {
                return buildDet.AsQueryable().Where(b => b.FinishTime <= DateTime.Now && b.FinishTime > DateTime.Now.AddHours(-48)).ToList();
            }
            else if (filterCombo.SelectedIndex == 4)
            {
                return buildDet.AsQueryable().Where(b => b.FinishTime <= DateTime.Now && b.FinishTime > DateTime.Now.AddDays(-7)).ToList();
            }
            else if (filterCombo.SelectedIndex == 5)
            {
                return buildDet.AsQueryable().Where(b => b.FinishTime <= DateTime.Now && b.FinishTime > DateTime.Now.AddDays(-14)).ToList();
            }
            else
                return buildDet;
        }

        /// <summary>
        /// Matches by exact name against the tree's items. On a match it selects the project, which
        /// loads its definitions through the handler attached by InitiateChildControls, then
        /// narrows the first column to 5 and hides the tree. With no match nothing changes.
        /// </summary>
        private void SelectCurrentProject(string name)
        {
            foreach (var item in this.allProjectsTree.Items)
            {
                ISourceProject proj = (ISourceProject)item;
                if(proj.Name == name)
                {
                    this.allProjectsTree.SelectedItem = proj;
                    container.ColumnDefinitions[0].Width = new GridLength(5);
                    this.allProjectsTree.Visibility = Visibility.Hidden;
                    return;
                }
            }
        }
        #endregion
    }
}
