using System.IO;
using System.Linq;
using System.Reflection;
using VSLangProj;

namespace Telerik.JustMock.VS.Core
{
	public static class AddUpdateReferenceHelper
	{
		/// <summary>
		/// Points the project at the library at dllPath: a reference of the same name is removed
		/// first. A reference to a copy beside the solution is copied to the output
		/// (isLocalCopy); one into the install folder is not. The project comes as object
		/// because the async package declares its own embedded copy of the VSLangProj interfaces;
		/// the COM object behind either copy is cast here.
		/// </summary>
		public static void AddReference(object vsProject, string dllPath, bool isLocalCopy)
		{
			var project = (VSProject)vsProject;
			string name = Path.GetFileNameWithoutExtension(dllPath);
			foreach (var existing in project.References.OfType<Reference>().Where(r => r.Name == name).ToList())
			{
				existing.Remove();
			}

			Reference reference = project.References.Add(dllPath);
			reference.CopyLocal = isLocalCopy;
		}

		/// <summary>
		/// Positive when the installed library is newer than the referenced file, negative when it
		/// is older, zero when both carry the same assembly version.
		/// </summary>
		public static int GetReferenceInstalledVersionComparison(string referencePath, string installedPath)
		{
			var referenceVersion = AssemblyName.GetAssemblyName(referencePath).Version;
			var installedVersion = AssemblyName.GetAssemblyName(installedPath).Version;
			return installedVersion.CompareTo(referenceVersion);
		}
	}
}
