// Stands in for the older IDE's test management service and the editor contract of a test type's UI provider
// (Microsoft.VisualStudio.TestTools.Vsip), which no package serves: the IDE's list of loaded tests that a test
// editor asks to load its tips and to take an edited test, and the calls the IDE makes on the editor of a test whose
// properties change in its properties window. Members are those 012's editor pane uses.
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.TestTools.Common;

namespace Microsoft.VisualStudio.TestTools.Vsip
{
	/// <summary>The service type under which the IDE offers its test management (ITestManagement).</summary>
	public interface STestManagement
	{
	}

	/// <summary>The IDE's test management: its list of the tests its tips loaded.</summary>
	public interface ITestManagement
	{
		ITestManagementInstance TmiInstance { get; }
	}

	public interface ITestManagementInstance
	{
		/// <summary>The tests loaded so far; asking loads the solution's tests through their tips first.</summary>
		ICollection<ITestElement> GetTests();

		/// <summary>Adds the tests to the list, or replaces those with the same id.</summary>
		void AddOrUpdateTests(IEnumerable<ITestElement> tests);
	}

	/// <summary>Told by the IDE when a property of the test open in the editor changes in the properties window.</summary>
	public interface ITuipEditorTestPropertyChange
	{
		void ChangeCustomTestProperty(ITestElement testWithNewProperty, string customProperty);

		void ChangeTestProperty(ITestElement testWithNewProperty, PropertyDescriptor propertyDescriptor);
	}
}
