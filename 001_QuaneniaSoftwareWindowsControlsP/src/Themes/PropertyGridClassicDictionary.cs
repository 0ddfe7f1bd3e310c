using QuaneniaSoftware.Windows.Themes;
using System;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Classic theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridClassicDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridClassicDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridClassicDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridClassicDictionary"/> instance.</value>
		public static PropertyGridClassicDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridClassicDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_Classic.xaml"); }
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
