using QuaneniaSoftware.Windows.Themes;
using System;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Luna Normal Color theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridLunaNormalColorDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridLunaNormalColorDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridLunaNormalColorDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridLunaNormalColorDictionary"/> instance.</value>
		public static PropertyGridLunaNormalColorDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridLunaNormalColorDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_LunaNormalColor.xaml"); }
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
