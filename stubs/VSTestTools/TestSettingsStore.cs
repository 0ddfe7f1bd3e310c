// Stands in for the older IDE's test framework (Microsoft.VisualStudio.TestTools.Common), which no package serves:
// the contracts through which the IDE keeps a test type's own run settings in the test-settings (.testsettings)
// file. The IDE gives each object its own element of that file to read (Load) and write (Save).
using System.Xml;

namespace Microsoft.VisualStudio.TestTools.Common
{
	/// <summary>
	/// A test type's own part of a run configuration; the IDE shows RunConfigurationInformation in its summary.
	/// </summary>
	public interface ITestTypeSpecificRunConfigurationData
	{
		string RunConfigurationInformation { get; }
	}
}

namespace Microsoft.VisualStudio.TestTools.Common.Xml
{
	/// <summary>
	/// What the IDE hands along with the element that an object reads or writes (no options are used here).
	/// </summary>
	public class XmlTestStoreParameters
	{
	}

	/// <summary>
	/// An object that reads itself from and writes itself to its element of the test-settings file.
	/// </summary>
	public interface IXmlTestStore
	{
		void Load(XmlElement element, XmlTestStoreParameters parameters);

		void Save(XmlElement element, XmlTestStoreParameters parameters);
	}

	/// <summary>
	/// Names the element (and its namespace) under which the IDE stores the object.
	/// </summary>
	public interface IXmlTestStoreCustom
	{
		string ElementName { get; }

		string NamespaceUri { get; }
	}
}
