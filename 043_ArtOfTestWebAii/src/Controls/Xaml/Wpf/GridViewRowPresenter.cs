/*
 * Wraps the WPF presenter for a GridView data row. It adds no properties, inherits Columns from
 * GridViewRowPresenterBase and overrides only the type name.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class GridViewRowPresenter : GridViewRowPresenterBase
    {
		
        #region Default Methods, Properites and Constructors...
		public GridViewRowPresenter() : base() {}
		public override string GetRealType()
		{
			return "System.Windows.Controls.GridViewRowPresenter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
    }
}
