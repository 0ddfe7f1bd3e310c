/*
 * Shows a pageable, searchable grid of the current project's tests so the user can pick some to
 * add as steps to the test passed in. The constructor builds the candidate list once into
 * testsCollection and binds it to the pager. Typing in the search box rebinds the pager to a
 * filtered view of that same list. The modal host reads SelectedTests from the grid, and
 * OnPrePrompt stops the dialog from accepting while nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Forms = System.Windows.Forms;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// Interaction logic for AddTestAsStepSelector.xaml
	/// </summary>
	public partial class AddTestAsStepSelector : UserControl, Common.Design.UI.IModalUIContent
	{
		bool isCancel = false;
		Project currentProject = null;
		/// <summary>
		/// Candidate list built in the constructor. After that it is never null: it is empty when
		/// there are no candidates, and it is the base that every search filters.
		/// </summary>
		List<Test> testsCollection = null;
		TestBase _current;

		public AddTestAsStepSelector(TestBase current)
		{
			this._current = current;
			this.currentProject = this._current.Project;
			InitializeComponent();
			this.BindTestsToGrid(current.Path);
			this.Loaded += new RoutedEventHandler(AddTestAsStepSelector_Loaded);
		}
		void AddTestAsStepSelector_Loaded(object sender, RoutedEventArgs e)
		{
			this.searchTextBox.Focus();
		}

		public ObservableCollection<object> SelectedTests
		{
			get
			{
				return this.allTestsGrid.SelectedItems;
			}
		}

		public bool IsCancel
		{
			get { return isCancel; }
			set { isCancel = value; }
		}
		void BindTestsToGrid(string omitTest)
		{
			List<ArtOfTest.Common.Design.ProjectModel.TestBase> loadedTests = currentProject.LoadedTests.ToList();
			// The list is built only when more than one test is loaded; otherwise the grid is
			// hidden and replaced by a message.
			if (loadedTests.Count > 1)
			{
				Common.Design.Extensibility.TestType typeToBindTo = _current.TestType;
				// A Load test is offered Web tests; any other type is offered tests of its own
				// type.
				if (typeToBindTo == Common.Design.Extensibility.TestType.Load)
				{
					typeToBindTo = Common.Design.Extensibility.TestType.Web;
				}

				testsCollection = loadedTests
				.OfType<Test>()
				.Where(test => (test.TestType == typeToBindTo))
				.Where(t=>!t.GetChildTestsRecursively(t.Project.GetProjectFolder(), true).Any(test => string.Equals(test.Path, omitTest, StringComparison.OrdinalIgnoreCase)))
				.OrderBy(t => t.Name).ToList();
				
				this.dataPager.Source = this.testsCollection;
				this.allTestsGrid.Visibility = Visibility.Visible;
			}
			else
			{
				this.testsCollection = new List<Test>();
				this.allTestsGrid.Visibility = Visibility.Collapsed;
				this.container.Children.Add(new TextBlock() { Text = "No tests to add!" });
			}
		}

		/// <summary>
		/// Handled Dialog Prompt logic here
		/// </summary>
		public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
		{
			if (prompt == Forms.DialogResult.Cancel)
			{
				IsCancel = true;
				return false;
			}
			else if (this.SelectedTests == null || this.SelectedTests.Count() == 0)
			{
				Common.Design.UI.MessageBoxes.ShowErrorDialog("Please select test(s) to add!");
				return true;
			}

			return false;
		}
		public void OnPostPrompt(Forms.DialogResult prompt, bool closeCancelled)
		{
		}

		public string Title
		{
            get { return "Select Test(s)"; }
		}

		//------------- IModalUIContent Members ------------

		public bool CanResize
		{
			get
			{
				return true;
			}
		}

		public Forms.DialogResult[] GetButtons()
		{
			return null;
		}

		public string OverrideButtonText(Forms.DialogResult button)
		{
			if (button == Forms.DialogResult.OK)
				return "Select";
			
            return string.Empty;
		}

		public event Common.Design.UI.ButtonStateChangedEventHandler ButtonStateChanged;

		public void InitializeButtonStates()
		{
		}

		private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			e.Handled = true;
			string searchString = this.searchTextBox.Text;
			if (this.testsCollection.Count > 0)
			{
				// Both sides are lowered, so matching ignores case; an empty search string matches
				// every name and brings back the full list.
				this.dataPager.Source = this.testsCollection.Where(t=>t.Name.ToLower().Contains(searchString.ToLower()));
			}
		}
	}
}
