using QuaneniaSoftware.Windows.Themes;
using System;
using System.Globalization;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Royale Normal Color theme for the <see cref="TreeListView"/> control.
	/// </summary>
	public sealed class TreeListViewRoyaleNormalColorDictionary : TreeListViewCommonDictionary
	{
		private static TreeListViewRoyaleNormalColorDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="TreeListViewRoyaleNormalColorDictionary"/>.
		/// </summary>
		/// <value>A <see cref="TreeListViewRoyaleNormalColorDictionary"/> instance.</value>
		public static TreeListViewRoyaleNormalColorDictionary Instance
		{
			get
			{
				if (instance == null) instance = new TreeListViewRoyaleNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "TreeListView/Wpf/Themes/Generic_RoyaleNormalColor.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.RoyaleNormalColor.ToString(); }
		}
	}
}
