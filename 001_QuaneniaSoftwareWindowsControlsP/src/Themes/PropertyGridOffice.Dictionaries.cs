using QuaneniaSoftware.Windows.Themes;
using System;
using System.Reflection;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the Office 2007 Black theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridOffice2007BlackDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridOffice2007BlackDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridOffice2007BlackDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridOffice2007BlackDictionary"/> instance.</value>
		public static PropertyGridOffice2007BlackDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridOffice2007BlackDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_Office2007Black.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.Office2007Black.ToString(); }
		}
	}

	/// <summary>
	/// Represents the Office 2007 Blue theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridOffice2007BlueDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridOffice2007BlueDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridOffice2007BlueDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridOffice2007BlueDictionary"/> instance.</value>
		public static PropertyGridOffice2007BlueDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridOffice2007BlueDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_Office2007Blue.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.Office2007Blue.ToString(); }
		}
	}
	
	/// <summary>
	/// Represents the Office 2007 Silver theme for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public sealed class PropertyGridOffice2007SilverDictionary : PropertyGridCommonDictionary
	{
		private static PropertyGridOffice2007SilverDictionary instance;
		
		/// <summary>
		/// Gets an instance of the <see cref="PropertyGridOffice2007SilverDictionary"/>.
		/// </summary>
		/// <value>A <see cref="PropertyGridOffice2007SilverDictionary"/> instance.</value>
		public static PropertyGridOffice2007SilverDictionary Instance
		{
			get
			{
				if (instance == null) instance = new PropertyGridOffice2007SilverDictionary();
				return instance;
			}
		}

		/// <summary>
		/// Gets the location of the <see cref="ThemedResourceDictionary"/>.
		/// </summary>
		/// <value>A <see cref="Uri"/> representing the location of the <see cref="ThemedResourceDictionary"/>.</value>
		public override Uri LocationUri 
		{ 
			get { return ThemedResourceDictionary.GetLocationUri(Assembly.GetExecutingAssembly(), "PropertyGrid/Wpf/Themes/Generic_Office2007Silver.xaml"); }
		}
		
		/// <summary>
		/// Gets the theme name.
		/// </summary>
		/// <value>A string that identifies the theme.</value>
		public override string Theme
		{
			get { return CommonThemeName.Office2007Silver.ToString(); }
		}
	}
}
