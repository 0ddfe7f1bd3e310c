namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Represents the base dictionary for <see cref="PropertyGrid"/> resources.
	/// </summary>
	public abstract class PropertyGridBaseDictionary : QuaneniaSoftware.Windows.Themes.ThemedResourceDictionary
	{
		/// <summary>
		/// Identifies the theme group name.
		/// </summary>
		public const string GroupName = "PropertyGrid";

		/// <summary>
		/// Gets the name of the group the theme belongs to.
		/// </summary>
		/// <value>A string that identifies the group the theme belongs to.</value>
		public override string Group
		{
			get { return GroupName; }
		}
	}
}
