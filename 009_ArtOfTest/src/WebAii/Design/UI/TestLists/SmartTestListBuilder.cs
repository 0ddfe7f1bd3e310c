using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.Base;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// The dynamic (filtered) test list builder of the test lists tab (declared in no file of the first commit; written
    /// from its callers, the test lists explorer and its controller): the list's name and the values the tests'
    /// properties must have (name, owner, path, priority, custom properties; an empty value sets no condition). A
    /// dynamic list holds the project's tests that match them, manual tests left out (TestListNode.RefreshTests). OK adds
    /// the new list, or updates the edited one, through the controller.
    /// </summary>
    public class SmartTestListBuilder : ModalDialogContentBase
    {
        /// <summary>
        /// The test properties a condition can name, as the lists' filter reads them (TestListNode.GetFilteredList), with
        /// their labels.
        /// </summary>
        internal static readonly KeyValuePair<string, string>[] FilterProperties =
        {
            new KeyValuePair<string, string>("FriendlyName", "Test name"),
            new KeyValuePair<string, string>("OwnerName", "Owner"),
            new KeyValuePair<string, string>("RelativePath", "Path"),
            new KeyValuePair<string, string>("Priority", "Priority"),
            new KeyValuePair<string, string>("CustomProperty1", "Custom property 1"),
            new KeyValuePair<string, string>("CustomProperty2", "Custom property 2"),
            new KeyValuePair<string, string>("CustomProperty3", "Custom property 3"),
        };

        private readonly System.Windows.Controls.TextBox nameBox = new System.Windows.Controls.TextBox();
        private readonly Dictionary<string, System.Windows.Controls.TextBox> valueBoxes = new Dictionary<string, System.Windows.Controls.TextBox>();
        private TestListsExplorerController controller;
        private TestListNode editedList;

        public SmartTestListBuilder()
        {
            Grid grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "List name", this.nameBox);
            foreach (KeyValuePair<string, string> property in FilterProperties)
            {
                System.Windows.Controls.TextBox box = new System.Windows.Controls.TextBox();
                this.valueBoxes[property.Key] = box;
                AddRow(grid, property.Value, box);
            }
            this.Content = grid;
        }

        public override string Title
        {
            get { return this.editedList == null ? "New Dynamic Test List" : "Edit Dynamic Test List"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.Cancel, DialogResult.OK };
        }

        /// <summary>
        /// Sets the builder up for a new list (testList null: empty) or for the edited dynamic list (its name and
        /// conditions).
        /// </summary>
        internal void UpdateBuilder(TestListsExplorerController controller, TestListNode testList)
        {
            this.controller = controller;
            this.editedList = testList;
            this.nameBox.Text = testList != null ? testList.FriendlyName : string.Empty;
            Dictionary<string, string> conditions = testList != null && testList.TestList.Filter != null
                ? testList.TestList.Filter.Conditions
                : new Dictionary<string, string>();
            foreach (KeyValuePair<string, System.Windows.Controls.TextBox> box in this.valueBoxes)
            {
                string value;
                box.Value.Text = conditions.TryGetValue(box.Key, out value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// OK keeps the dialog open while the name is not a valid file name or is another list's.
        /// </summary>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt != DialogResult.OK)
            {
                return false;
            }

            string error = ValidateListName(this.nameBox.Text, this.editedList, this.controller.Host.SelectedProject.RootNode.TestLists.TestListNodes);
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

            Filter filter = CreateFilter(this.valueBoxes.Select(b => new KeyValuePair<string, string>(b.Key, b.Value.Text)));
            string name = this.nameBox.Text.Trim();
            if (this.editedList != null)
            {
                this.controller.UpdateDynamicTestList(name, filter);
                return;
            }

            TestListFolderNode folder = this.controller.Host.SelectedProject.RootNode.TestLists;
            TestList testList = new TestList(name) { Filter = filter, ListType = TestListType.Automated };
            this.controller.AddTestList(new TestListNode(folder, Path.Combine(folder.FilePath, name + ".aiilist"), testList));
        }

        /// <summary>
        /// The filter of the given property values: one condition for each value that is not blank (trimmed).
        /// </summary>
        internal static Filter CreateFilter(IEnumerable<KeyValuePair<string, string>> values)
        {
            Filter filter = new Filter();
            foreach (KeyValuePair<string, string> value in values)
            {
                if (!string.IsNullOrWhiteSpace(value.Value))
                {
                    filter.Conditions[value.Key] = value.Value.Trim();
                }
            }
            return filter;
        }

        /// <summary>
        /// Why a list can't take the name (null when it can): empty, not a file name (the list's file, as the other
        /// dialogs check their files' names), or the name of another list of the project (case ignored; the edited
        /// list may keep its own).
        /// </summary>
        internal static string ValidateListName(string name, TestListNode editedList, IEnumerable<TestListNode> projectLists)
        {
            name = (name ?? string.Empty).Trim();
            string error;
            if (!FileHelper.IsValidFileName(name + ".aiilist", out error))
            {
                return error;
            }
            if (projectLists.Any(l => l != editedList && string.Compare(l.FriendlyName, name, true) == 0))
            {
                return string.Format("A test list named '{0}' already exists.", name);
            }
            return null;
        }

        private static void AddRow(Grid grid, string label, UIElement editor)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            TextBlock text = new TextBlock { Text = label, Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            Grid.SetRow(text, row);
            grid.Children.Add(text);
            FrameworkElement element = (FrameworkElement)editor;
            element.Margin = new Thickness(4);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            grid.Children.Add(element);
        }
    }
}
