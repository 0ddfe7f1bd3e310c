using System.Windows;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Provides the attached name used to identify controls when features are tracked.
	/// </summary>
	public static class Analytics
	{
		/// <summary>
		/// Identifies the Name attached property.
		/// </summary>
		public static readonly DependencyProperty NameProperty =
			DependencyProperty.RegisterAttached("Name", typeof(string), typeof(Analytics), new PropertyMetadata(null));

		/// <summary>
		/// Gets the analytics name of the specified object.
		/// </summary>
		public static string GetName(DependencyObject obj)
		{
			// A null or whitespace name turns off tracking for this object, because GetFeatureName
			// returns null for it.
			return (string)obj.GetValue(NameProperty);
		}

		/// <summary>
		/// Sets the analytics name of the specified object.
		/// </summary>
		public static void SetName(DependencyObject obj, string value)
		{
			// The value is used directly as the prefix of every feature reported for this object,
			// as in "Grid.Sort".
			obj.SetValue(NameProperty, value);
		}
	}
}
