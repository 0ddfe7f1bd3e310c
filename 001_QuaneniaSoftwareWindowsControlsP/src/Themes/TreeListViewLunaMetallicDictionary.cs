using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Luna Metallic theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewLunaMetallicDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewLunaMetallicDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewLunaMetallicDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewLunaMetallicDictionary"/> instance.</value>
		public static TreeListViewLunaMetallicDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewLunaMetallicDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_LunaMetallic.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.LunaMetallic.ToString(); }
		}
	}
}
