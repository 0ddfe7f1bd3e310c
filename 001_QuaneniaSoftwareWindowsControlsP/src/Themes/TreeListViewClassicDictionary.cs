using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Classic theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewClassicDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewClassicDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewClassicDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewClassicDictionary"/> instance.</value>
		public static TreeListViewClassicDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewClassicDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_Classic.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.Classic.ToString(); }
		}
	}
}
