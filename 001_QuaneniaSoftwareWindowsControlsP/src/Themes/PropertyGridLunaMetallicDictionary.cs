using QuaneniaSoftware.Windows.Themes;
using System;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Luna Metallic theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridLunaMetallicDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridLunaMetallicDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridLunaMetallicDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridLunaMetallicDictionary"/> instance.</value>
		public static PropertyGridLunaMetallicDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridLunaMetallicDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_LunaMetallic.xaml"); }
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
