// ReSharper disable once CheckNamespace
namespace Telerik.BuildTasks
{
	using Microsoft.Build.Framework;

	/// <summary>
	/// Extension methods that report errors and warnings to an MSBuild engine with a source
	/// position.
	/// </summary>
	public static class IBuildEngineExtensions
	{
		/// <summary>
		/// Uses the given line and column as both the start and the end of the span, with "error"
		/// as the code and "XamlCop" as help keyword and sender.
		/// </summary>
		public static void LogError(this IBuildEngine target, string subcategory, string filePath, int lineNumber, int columnNumber, string message)
		{
			target.LogErrorEvent(
				new BuildErrorEventArgs(
					subcategory,
					"error",
					filePath,
					lineNumber,
					columnNumber,
					lineNumber,
					columnNumber,
					message,
					"XamlCop",
					"XamlCop"));
		}

		/// <summary>
		/// Same as LogError, but raises a warning event whose code is "warning".
		/// </summary>
		public static void LogWarning(this IBuildEngine target, string subcategory, string filePath, int lineNumber, int columnNumber, string message)
		{
			target.LogWarningEvent(
				new BuildWarningEventArgs(
					subcategory,
					"warning",
					filePath,
					lineNumber,
					columnNumber,
					lineNumber,
					columnNumber,
					message,
					"XamlCop",
					"XamlCop"));
		}
	}
}
