using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Luna Normal Color theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewLunaNormalColorDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewLunaNormalColorDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewLunaNormalColorDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewLunaNormalColorDictionary"/> instance.</value>
		public static TreeListViewLunaNormalColorDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewLunaNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_LunaNormalColor.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.LunaNormalColor.ToString(); }
		}
	}
}
