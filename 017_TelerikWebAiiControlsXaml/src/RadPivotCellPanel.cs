using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// The panel of value cells. Cells and AllCells each fill their own cached list.
	/// </summary>
	public class RadPivotCellPanel : Control,IRadPivotCellPanel
	{
		private IList<IRadPivotCell> cells; 
		private IList<IRadPivotCell> allCells;


		public RadPivotCellPanel()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "pivotcellspanel";
			}
		}

		public IList<IRadPivotCell> Cells
		{
			get
			{
				// The visible cells are cached on first read
				// for the life of this instance.
				if(cells == null)
				{
					cells = new List<IRadPivotCell>();
					foreach (FrameworkElement c in Children) 
					{
						// Only visible cells are kept here.
						if(c.CastAs<TextBlock>().IsVisible)
							cells.Add(c.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotCell>());
					}
				}
					return cells;
			}
		}

		public IList<IRadPivotCell> AllCells
		{
			get
			{
				if(allCells == null)
				{
					allCells = new List<IRadPivotCell>();
					foreach (FrameworkElement c in Children) 
					{
						allCells.Add(c.CastAs<Telerik.WebAii.Controls.Xaml.RadPivotCell>());
					}
				}
					return allCells;
			}
		}
	}
}
