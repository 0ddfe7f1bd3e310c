using System.IO;
using System.Reflection;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;


namespace Telerik.TestingFramework.XamlExtension
{
	/// <summary>
	/// This class is used to load any assemblies that were defined as known types.
	/// </summary>
	class CustomAssemblyLoader
	{
	
		/// <summary>
		/// This method is used to load all assemblies from a specific folder.
		/// </summary>
		/// <param name="folderPath">Path to the folder</param>
		public static void LoadFromFolder(string folderPath)
		{
            // A missing folder is not an error; nothing is loaded.
            if (!Directory.Exists(folderPath)) {
                return;
            }
			string[] allAssemblies = Directory.GetFiles(folderPath,"*.dll");

			foreach (string assembly in allAssemblies)
			{
				// Every .dll in the folder is loaded and scanned for known types, so a file that
				// is not a valid assembly throws here and stops the rest of the loop.
				ObjectSerializer.InitKnownTypes(Assembly.LoadFrom(assembly));
			}
		}
	}
}
