/*
 * Shared base for the GridView header and row presenters, exposing Columns as an
 * ObservableCollection of GridViewColumn read through GetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.ObjectModel;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GridViewRowPresenterBase : WpfTestElement
    {
		public static AutomationProperty ColumnsProperty = new AutomationProperty("Columns", typeof(ObservableCollection<GridViewColumn>));
		
        #region Default Methods, Properites and Constructors...
		public GridViewRowPresenterBase() : base() {}
		/// <summary>
		/// Get-only: test code can read the column collection but cannot replace it through this
		/// wrapper.
		/// </summary>
		public ObservableCollection<GridViewColumn> Columns
		{
			get { return (ObservableCollection<GridViewColumn>)GetProperty(ColumnsProperty); }
		}
		/// <summary>
		/// Names the Primitives namespace type.
		/// </summary>
		public override string GetRealType()
		{
			return "System.Windows.Controls.Primitives.GridViewRowPresenterBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
