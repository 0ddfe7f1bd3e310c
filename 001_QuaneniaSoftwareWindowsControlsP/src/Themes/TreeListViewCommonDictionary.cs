namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Contains common resources for the <see cref="TreeListView"/> control.
	/// </summary>
	public abstract class TreeListViewCommonDictionary : TreeListViewBaseDictionary
	{
	}
}
