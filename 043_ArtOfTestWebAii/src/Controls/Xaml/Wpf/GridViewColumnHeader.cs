/*
 * Wraps a WPF GridViewColumnHeader, here a ButtonBase subclass. It exposes the header's
 * GridViewColumn and its GridViewColumnHeaderRole through GetProperty and SetProperty under two
 * static AutomationProperty keys.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GridViewColumnHeader : ButtonBase
    {
		/// <summary>
		/// Column is a reference type, so a null from GetProperty passes through the cast, whereas
		/// the Role enum getter would throw on null.
		/// </summary>
		public static AutomationProperty ColumnProperty = new AutomationProperty("Column", typeof(GridViewColumn));
		public static AutomationProperty RoleProperty = new AutomationProperty("Role", typeof(GridViewColumnHeaderRole));
		
        #region Default Methods, Properites and Constructors...
		public GridViewColumnHeader() : base() {}
		public GridViewColumn Column
		{
			get { return (GridViewColumn)GetProperty(ColumnProperty); }
			set { SetProperty(ColumnProperty, value);}
		}
		public GridViewColumnHeaderRole Role
		{
			get { return (GridViewColumnHeaderRole)GetProperty(RoleProperty); }
			set { SetProperty(RoleProperty, value);}
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.GridViewColumnHeader, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
