using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Aero Normal Color theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewAeroNormalColorDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewAeroNormalColorDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewAeroNormalColorDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewAeroNormalColorDictionary"/> instance.</value>
		public static TreeListViewAeroNormalColorDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewAeroNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_AeroNormalColor.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.AeroNormalColor.ToString(); }
		}
	}
}
