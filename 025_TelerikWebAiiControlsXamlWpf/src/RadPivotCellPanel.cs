using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents RadPivotCellPanel control. An aggregated control (or composite control) that hosts collection of RadPivotCells.
    /// </summary>
    public class RadPivotCellPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotCellPanel
    {
        /// <summary>
        /// The cell list is built lazily from Children on first read and cached.
        /// </summary>
        private IList<IRadPivotCell> cells = null;

        private IList<IRadPivotCell> allCells = null;

        public RadPivotCellPanel() { }

        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            // Must match the tag of the cells host that the grid finds by name.
            get { return "pivotcellspanel"; }
        }

        /// <summary>
        /// Collection of IRadPivotCell.
        /// </summary>
        public IList<IRadPivotCell> Cells
        {
            get
            {
                if (this.cells == null)
                {
                    this.cells = new List<IRadPivotCell>();
                    // Keeps the order of Children, which is the order the panel holds its cells.
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement cell in this.Children)
                    {
                        // Checking visibility property for each TextBlock, due to template using
                        if (cell.CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().IsVisible)
                        {
                            // Only cells whose TextBlock view is visible are kept. Collapsed
                            // placeholder cells are skipped.
                            this.cells.Add(cell.CastAs<RadPivotCell>());
                        }
                    }
                }
                return this.cells;
            }
        }

        /// <summary>
        /// Collection of IRadPivotCell. All cells include IsCollapsed state.
        /// </summary>
        public IList<IRadPivotCell> AllCells
        {
            get
            {
                if (this.allCells == null)
                {
                    this.allCells = new List<IRadPivotCell>();
                    // No visibility filter here, so collapsed cells are included as well.
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement cell in this.Children)
                    {
                        this.allCells.Add(cell.CastAs<RadPivotCell>());
                    }
                }
                return this.allCells;
            }
        }
    }
}
