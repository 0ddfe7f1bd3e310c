/*
 * A project-tree node backed by a test list file, keeping two parallel collections: the persisted
 * TestList's TestInfo entries and an in-memory list of LightTest objects resolved from the
 * project. The constructors that take a TestList store it and then call RefreshTests, which
 * resolves tests either through a filter for dynamic lists or by matching stored relative paths.
 * Property setters and the test-editing methods change the TestList and then call SaveFileAsync,
 * which checks files out, writes the list to disk and updates scheduled jobs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Telerik.TestStudio.Shared.Communication.Transports;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
	public class TestListNode : FileBasedNode
	{
		#region fields

		TestList testList;
		List<LightTest> tests;

		#endregion

		#region ctor
		public TestListNode(FileBasedNodeCollection parent, string path)
			: base(parent, path)
		{
		}

		public TestListNode(FileBasedNodeCollection parent, string path, TestList testList)
			: this(parent, path)
		{
			// The field must be set before RefreshTests, which reads testList.IsDynamic.
			this.testList = testList;
			RefreshTests();
		}

		public TestListNode(FileBasedNodeCollection parent, string path, TestList testList, List<LightTest> tests)
			: this(parent, path, testList)
		{
			// Runs after RefreshTests has allocated the tests list that UpdateTests clears, then
			// replaces its contents with the given tests and saves.
			UpdateTests(tests);
		}

		#endregion

		#region properties

		public ImageSource Image
		{
			get
			{
				return TestList == null ? null : (TestList.IsDynamic ? TestListTypeToImageSourceConverter.DynamicTestListBitmapImage : TestListTypeToImageSourceConverter.RegularTestListImageSource);
			}
		}

		public TestList TestList
		{
			get { return testList; }
			set
			{
				if (testList != value)
				{
					testList = value;
					OnPropertyChanged(() => TestList);
				}
			}
		}
		public List<LightTest> Tests
		{
			get { return tests; }
		}

		public string TypeTooltip
		{
			get
			{
				return (TestList.IsDynamic ? "Dynamic" : "Regular") + " Test List";
			}
		}

		public override ProjectNode ContainingProject
		{
			get
			{
				// The cast throws if the parent is not a TestListFolderNode.
				return ((TestListFolderNode)Parent).ContainingProject;
			}
		}

		public override string FriendlyName
		{
			get
			{
				return base.FriendlyName;
			}
			set
			{
				var val = value;
				// Leading whitespace is dropped before comparing, so setting "  Smoke" when the
				// name is "Smoke" neither saves nor renames.
				if (val != null) val = val.TrimStart();
				if (base.FriendlyName != val)
				{
					base.FriendlyName = val;
					// Keeps the name stored in the list file in step with the node's name.
					TestList.TestListName = val;
					SaveFileAsync();
				}
			}
		}

		public string OwnerName
		{
			get
			{
				return TestList.OwnerName;
			}
			set
			{
				if (TestList.OwnerName != value)
				{
					TestList.OwnerName = value;
					OnPropertyChanged(() => OwnerName);
					SaveFileAsync();
				}
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Being async void, callers cannot await it; any failure is caught here and only logged.
		/// </summary>
		public async void SaveFileAsync()
		{
			var proj = ContainingProject.Project;
			try
			{
				//need to check out files for editing, otherwise we might have issue saving
				Host.EditControlledFiles(Repository, GetAllFiles(true).ToArray(), true, false);

				FileHandler<TestList> handler = new FileHandler<TestList>();
				handler.SaveToDisk(FilePath, testList);
				await Host.UpdateScheduledJobsToStorageAsync(proj, null);
			}
			catch
			{
				Host.LogMessage("Error saving project '" + proj.Name + "' test list '" + FilePath + "'.", true);
			}
		}

		public TestListNode Clone()
		{
			// A numbered file name is generated in the parent folder so the clone does not reuse
			// the existing list's file.
			string cloneName = Path.GetFileNameWithoutExtension(StandaloneUtils.GenerateNumberedFilename(Parent.FilePath, FriendlyName + ".aiilist", true));
			var newtestlist = TestList.Clone(cloneName);
			string newPath = Path.Combine(Parent.FilePath, cloneName + ".aiilist");
			return new TestListNode(Parent, newPath, newtestlist, tests);
		}

		public void UpdateTests(List<LightTest> newTests, bool shouldSaveFile = true)
		{
			//clear old tests
			this.testList.Tests.Clear();
			tests.Clear();

			if (newTests != null && newTests.Any())
			{
				//rebuild
				foreach (LightTest test in newTests)
				{
					// Only the id and relative path are persisted; the LightTest itself lives in
					// the tests list.
					testList.Tests.Add(new TestInfo(test.Id.ToString(), test.RelativePath, PathType.File));
					tests.Add(test);
				}
			}
			// An empty or null newTests clears both lists, and the file is saved as well.
			if (shouldSaveFile)
				SaveFileAsync();
		}

		/// <summary>
		/// replace the full path parts of the test path with the new test path
		/// </summary>
		internal bool UpdateTest(string fullOldPath, string fullNewPath)
		{
			foreach (TestInfo test in testList.Tests)
			{
				var testPath = test.Path;
				// Matching is by suffix: stored "Tests\A.tstest" with old path
				// "C:\P\Tests\A.tstest" gives base "C:\P\", and new path "C:\P\Other\A.tstest"
				// becomes "Other\A.tstest".
				if (fullOldPath.EndsWith(testPath))
				{
					//replace the test in the list
					var i = testList.Tests.IndexOf(test);
					testList.Tests.RemoveAt(i);
					var basePath = fullOldPath.Replace(testPath, string.Empty);
					var newPath = fullNewPath.Replace(basePath, string.Empty);

					// The entry keeps its id and its position in the list.
					testList.Tests.Insert(i, new TestInfo(test.Id, newPath, PathType.File));
					SaveFileAsync();

					// Returning here ends the loop before the modified collection is enumerated
					// again; only the first match is replaced.
					return true;
				}
			}

			return false;
		}
		internal bool DeleteTest(string testPath)
		{
			LightTest itemToDelete = null;
			// Each collection is searched separately with the same suffix match, and each loop
			// breaks right after removing so the enumeration never continues over a changed list.
			foreach (LightTest test in Tests)
			{
				string oldPath = test.Path;
				if (testPath.EndsWith(oldPath))
				{
					itemToDelete = test;
					tests.Remove(test);
					break;
				}
			}

			// The file is saved only if a matching TestInfo is also found and removed.
			if (itemToDelete != null && testList.Tests.Any())
			{
				//remove it
				foreach (TestInfo test in testList.Tests)
				{
					string oldPath = test.Path;
					if (testPath.EndsWith(oldPath))
					{
						testList.Tests.Remove(test);
						SaveFileAsync();
						break;
					}
				}

			}

			return (itemToDelete != null);
		}

		internal void RefreshTests()
		{
			var project = ContainingProject.Project;
			tests = new List<LightTest>();
			if (testList.IsDynamic)
			{
				// Manual tests are never included in a dynamic list.
				tests.AddRange(GetTestNodesByFilter(project, TestList.Filter).Where(t => t.TestType != TestType.Manual));
			}
			else
			{

				foreach (TestInfo test in testList.Tests)
				{
					string testRelativePath = test.Path;
					string testPath = Path.Combine(project.ProjectFullPath, testRelativePath);

					// Entries whose path no longer resolves are skipped, so tests can hold fewer
					// items than testList.Tests.
					LightTest lightTest = project.DataManager.LightProject.LightProjectElements.FirstOrDefault(t => t.Path == testPath) as LightTest;
					if (lightTest != null)
					{
						tests.Add(lightTest);
					}
				}
			}
		}

		internal static List<LightTest> GetTestNodesByFilter(Project project, Filter filter)
		{
			// A new list is built, so the caller may change it without touching the project's
			// elements.
			var tests = new List<LightTest>(project.DataManager.LightProject.LightProjectElements.OfType<LightTest>());
			if (filter.AcceptAll)
			{
				return tests;
			}
			else
			{
				return GetFilteredList(filter, tests);
			}
		}

		internal static List<LightTest> GetFilteredList(Filter filter, List<LightTest> collection)
		{
			List<LightTest> tests = new List<LightTest>();
			// Each test is projected to an object exposing the fields the filter can match on,
			// with the original test carried along in Test.
			foreach (var test in collection.Select(lt => new { FriendlyName = lt.FriendlyName, OwnerName = lt.Owner, RelativePath = lt.RelativePath, Priority = lt.Priority, CustomProperty1 = lt.CustomProperty1, CustomProperty2 = lt.CustomProperty2, CustomProperty3 = lt.CustomProperty3, Test = lt }))
			{
				if (filter.Match(test))
				{
					tests.Add(test.Test);
				}
			}
			return tests;
		}
		#endregion

		public override bool DisplaysSourceControlStatus
		{
			get { return true; }
		}
	}
}
