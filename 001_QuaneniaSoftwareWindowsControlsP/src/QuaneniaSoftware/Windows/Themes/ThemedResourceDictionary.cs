using System;
using System.Reflection;
using System.Windows;

namespace QuaneniaSoftware.Windows.Themes {

	/// <summary>
	/// Identifies the themes for which the controls provide resources.
	/// </summary>
	public enum CommonThemeName {
		AeroNormalColor,
		Classic,
		LunaHomestead,
		LunaMetallic,
		LunaNormalColor,
		Office2007Black,
		Office2007Blue,
		Office2007Silver,
		RoyaleNormalColor
	}

	/// <summary>
	/// Represents a <see cref="ResourceDictionary"/> that holds the resources of one group of controls for one theme.
	/// </summary>
	public abstract class ThemedResourceDictionary : ResourceDictionary {

		/// <summary>
		/// Gets the name of the group the theme belongs to.
		/// </summary>
		public abstract string Group { get; }

		/// <summary>
		/// Gets the location of the dictionary.
		/// </summary>
		public abstract Uri LocationUri { get; }

		/// <summary>
		/// Gets the theme name.
		/// </summary>
		public abstract string Theme { get; }

		/// <summary>
		/// Returns the component location of a resource within an assembly.
		/// </summary>
		/// <param name="assembly">The assembly that holds the resource.</param>
		/// <param name="path">The path of the resource within the assembly.</param>
		/// <returns>A relative pack <see cref="Uri"/> of the form <c>/Assembly;component/path</c>.</returns>
		public static Uri GetLocationUri(Assembly assembly, string path) {
			if (assembly == null)
				throw new ArgumentNullException("assembly");
			if (path == null)
				throw new ArgumentNullException("path");
			return new Uri("/" + assembly.GetName().Name + ";component/" + path.TrimStart('/'), UriKind.Relative);
		}
	}
}
