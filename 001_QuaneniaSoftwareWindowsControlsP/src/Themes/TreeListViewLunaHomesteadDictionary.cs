using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the LunaHomestead theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewLunaHomesteadDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewLunaHomesteadDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewLunaHomesteadDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewLunaHomesteadDictionary"/> instance.</value>
		public static TreeListViewLunaHomesteadDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewLunaHomesteadDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_LunaHomestead.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.LunaHomestead.ToString(); }
		}
	}
}
