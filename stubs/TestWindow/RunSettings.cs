// Stands in for the IDE's test window extensibility interfaces, which no package serves. The test
// window asks each exported IRunSettingsService to add to the run settings of a test request.
using System;
using System.Xml.XPath;

namespace Microsoft.VisualStudio.TestWindow.Extensibility
{
	public enum RunSettingConfigurationInfoState
	{
		Discovery,
		Execution
	}

	public enum MessageLevel
	{
		Informational,
		Warning,
		Error
	}

	public interface ILogger
	{
		void Log(MessageLevel messageLevel, string message);
	}

	/// <summary>
	/// What the test window tells a provider about the request: discovery or execution.
	/// </summary>
	public interface IRunSettingsConfigurationInfo
	{
		RunSettingConfigurationInfoState RequestState { get; }
	}

	public interface IRunSettingsService
	{
		string Name { get; }

		IXPathNavigable AddRunSettings(IXPathNavigable inputRunSettingDocument, IRunSettingsConfigurationInfo configurationInfo, ILogger log);
	}
}
