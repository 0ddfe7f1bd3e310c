using QuaneniaSoftware.Windows.Themes;
using System;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Luna Homestead theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridLunaHomesteadDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridLunaHomesteadDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridLunaHomesteadDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridLunaHomesteadDictionary"/> instance.</value>
		public static PropertyGridLunaHomesteadDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridLunaHomesteadDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_LunaHomestead.xaml"); }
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
