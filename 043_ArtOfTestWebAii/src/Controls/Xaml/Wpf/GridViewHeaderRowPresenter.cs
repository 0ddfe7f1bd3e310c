/*
 * Wraps the WPF presenter for a GridView header row. The Columns collection comes from
 * GridViewRowPresenterBase, and this class adds the header string format, the column-reorder flag
 * and the header context menu as typed wrappers over GetProperty and SetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GridViewHeaderRowPresenter : GridViewRowPresenterBase
    {
		public static AutomationProperty ColumnHeaderStringFormatProperty = new AutomationProperty("ColumnHeaderStringFormat", typeof(string));
		public static AutomationProperty AllowsColumnReorderProperty = new AutomationProperty("AllowsColumnReorder", typeof(bool));
		/// <summary>
		/// Typed as ContextMenu, a reference type, so the getter returns null when GetProperty
		/// does; only AllowsColumnReorder would throw on a null result.
		/// </summary>
		public static AutomationProperty ColumnHeaderContextMenuProperty = new AutomationProperty("ColumnHeaderContextMenu", typeof(ContextMenu));
		
        #region Default Methods, Properites and Constructors...
		public GridViewHeaderRowPresenter() : base() {}
		public string ColumnHeaderStringFormat
		{
			get { return (string)GetProperty(ColumnHeaderStringFormatProperty); }
			set { SetProperty(ColumnHeaderStringFormatProperty, value);}
		}
		public bool AllowsColumnReorder
		{
			get { return (bool)GetProperty(AllowsColumnReorderProperty); }
			set { SetProperty(AllowsColumnReorderProperty, value);}
		}
		public ContextMenu ColumnHeaderContextMenu
		{
			get { return (ContextMenu)GetProperty(ColumnHeaderContextMenuProperty); }
			set { SetProperty(ColumnHeaderContextMenuProperty, value);}
		}
		/// <summary>
		/// Assembly-qualified PresentationFramework type name.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.GridViewHeaderRowPresenter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
