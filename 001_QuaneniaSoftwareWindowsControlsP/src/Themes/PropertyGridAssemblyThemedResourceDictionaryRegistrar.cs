using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Registers the themed dictionaries of this assembly with the application, where the
	/// theme resources of the assembly are not found by themselves (a browser-hosted application).
	/// </summary>
	public class PropertyGridAssemblyThemedResourceDictionaryRegistrar
	{
		private static bool isRegistered;

		/// <summary>
		/// Merges the Aero Normal Color dictionaries of the <see cref="TreeListView"/> and
		/// <see cref="PropertyGrid"/> groups into the application resources, once.
		/// </summary>
		public void Register()
		{
			Application application = Application.Current;
			if ((isRegistered) || (application == null))
				return;
			application.Resources.MergedDictionaries.Add(TreeListViewAeroNormalColorDictionary.Instance);
			application.Resources.MergedDictionaries.Add(PropertyGridAeroNormalColorDictionary.Instance);
			isRegistered = true;
		}
	}
}
