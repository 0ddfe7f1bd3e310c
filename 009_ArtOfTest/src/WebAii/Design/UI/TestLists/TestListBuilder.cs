using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// The static test list builder of the test lists tab (declared in no file of the first commit; written from its
    /// caller, the test lists explorer's controller): the list's name, its type and the project's tests of that type
    /// (TestListsExplorerController.MatchesTestListType), of which the user picks the list's tests. OK adds the new list,
    /// or updates the edited one, through the controller; the edited list's tests keep their order, new ones follow.
    /// </summary>
    public class TestListBuilder : ModalDialogContentBase
    {
        private readonly TestListExplorer explorer;
        private readonly LightProject project;
        private readonly TestListNode editedList;
        private readonly System.Windows.Controls.TextBox nameBox = new System.Windows.Controls.TextBox();
        private readonly System.Windows.Controls.ComboBox typeBox = new System.Windows.Controls.ComboBox();
        private readonly System.Windows.Controls.ListBox testsBox = new System.Windows.Controls.ListBox();

        public TestListBuilder(TestListExplorer explorer, LightProject project, TestListNode testList)
        {
            this.explorer = explorer;
            this.project = project;
            this.editedList = testList;

            this.typeBox.ItemsSource = Enum.GetValues(typeof(TestListType));
            this.typeBox.SelectedItem = testList != null ? testList.TestList.ListType : TestListType.Automated;
            this.typeBox.SelectionChanged += (s, e) => this.ShowTests();
            this.nameBox.Text = testList != null ? testList.FriendlyName : string.Empty;
            this.testsBox.SelectionMode = System.Windows.Controls.SelectionMode.Multiple;
            this.testsBox.DisplayMemberPath = "RelativePath";

            DockPanel panel = new DockPanel { Margin = new Thickness(8), LastChildFill = true };
            StackPanel header = new StackPanel();
            header.Children.Add(new TextBlock { Text = "List name" });
            header.Children.Add(this.nameBox);
            header.Children.Add(new TextBlock { Text = "List type", Margin = new Thickness(0, 8, 0, 0) });
            header.Children.Add(this.typeBox);
            header.Children.Add(new TextBlock { Text = "Tests (select the list's tests)", Margin = new Thickness(0, 8, 0, 0) });
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(this.testsBox);
            this.Content = panel;

            this.ShowTests();
        }

        public override string Title
        {
            get { return this.editedList == null ? "New Test List" : "Edit Test List"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.Cancel, DialogResult.OK };
        }

        private TestListType SelectedType
        {
            get { return this.typeBox.SelectedItem is TestListType ? (TestListType)this.typeBox.SelectedItem : TestListType.Automated; }
        }

        /// <summary>
        /// Lists the project's tests of the chosen type; those the edited list holds are selected.
        /// </summary>
        private void ShowTests()
        {
            TestListType type = this.SelectedType;
            List<LightTest> tests = this.project.Project.DataManager.LightProject.LightProjectElements.OfType<LightTest>()
                .Where(t => TestListsExplorerController.MatchesTestListType(t, type))
                .ToList();
            this.testsBox.ItemsSource = tests;
            this.testsBox.SelectedItems.Clear();
            if (this.editedList != null)
            {
                foreach (LightTest test in this.editedList.Tests.Where(tests.Contains))
                {
                    this.testsBox.SelectedItems.Add(test);
                }
            }
        }

        /// <summary>
        /// OK keeps the dialog open while the name is not a valid file name or is another list's, or no test is picked.
        /// </summary>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt != DialogResult.OK)
            {
                return false;
            }

            string error = SmartTestListBuilder.ValidateListName(this.nameBox.Text, this.editedList, this.explorer.Controller.Host.SelectedProject.RootNode.TestLists.TestListNodes);
            if (error == null && this.testsBox.SelectedItems.Count == 0)
            {
                error = "Please select the tests of the list.";
            }
            if (error != null)
            {
                MessageBoxes.ShowErrorDialog(error);
                return true;
            }
            return false;
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt != DialogResult.OK || closeCancelled)
            {
                return;
            }

            List<LightTest> picked = this.testsBox.SelectedItems.OfType<LightTest>().ToList();
            List<LightTest> tests = this.editedList != null
                ? this.editedList.Tests.Where(picked.Contains).Concat(picked.Where(t => !this.editedList.Tests.Contains(t))).ToList()
                : picked;
            string name = this.nameBox.Text.Trim();
            TestListsExplorerController controller = this.explorer.Controller;
            if (this.editedList != null)
            {
                controller.UpdateTestList(name, tests, this.SelectedType);
                return;
            }

            TestListFolderNode folder = controller.Host.SelectedProject.RootNode.TestLists;
            TestList testList = new TestList(name) { ListType = this.SelectedType };
            testList.Settings.Web.IsProfilingExecution = this.SelectedType == TestListType.Performance;
            TestListNode node = new TestListNode(folder, Path.Combine(folder.FilePath, name + ".aiilist"), testList);
            node.UpdateTests(tests, false);
            controller.AddTestList(node);
        }
    }
}
