using System;
using EnvDTE;

namespace Telerik.JustMock.VS.Helpers
{
	public static class TargetFrameworkHelper
	{
		/// <summary>
		/// Reads the project's TargetFrameworkMoniker property, for example
		/// ".NETFramework,Version=v4.8". False when the project has no such property.
		/// </summary>
		public static bool TryGetFrameworkType(Project project, out string frameworkMoniker)
		{
			frameworkMoniker = null;
			try
			{
				frameworkMoniker = project.Properties.Item("TargetFrameworkMoniker").Value as string;
			}
			catch (Exception)
			{
			}

			return !string.IsNullOrEmpty(frameworkMoniker);
		}
	}
}
