/*
 * Collects the files in a directory that match any of several extensions by running one GetFiles
 * search per extension and joining the results.
 */
using System.Collections;
using System.IO;

namespace ArtOfTest.WebAii.Design.Extensions
{
	internal static class DirectoryInfoExtensions
	{
		/// <summary>
		/// Returns all files with the given extensions
		/// </summary>
		/// <param name="extensions">Array of file extensions</param>
		public static FileInfo[] GetFilesExt(this DirectoryInfo directoryInfo, string[] extensions, SearchOption searchOption)
		{
			var fileList = new ArrayList();

			foreach (var t in extensions)
			{
				// The pattern is "*" plus the extension, results follow extension order, and a
				// repeated extension lists its files twice.
				var fileInfoArray = directoryInfo.GetFiles("*" + t, searchOption);
				fileList.AddRange(fileInfoArray);
			}

			return fileList.ToArray(typeof(FileInfo)) as FileInfo[];
		}

		public static FileInfo[] GetFilesExt(this DirectoryInfo directoryInfo, string[] extensions)
		{
			return GetFilesExt(directoryInfo, extensions, SearchOption.TopDirectoryOnly);
		}
	}
}
