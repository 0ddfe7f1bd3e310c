/*
 * Represents an expandable grid view row, reading and writing its IsExpanded automation property
 * and collecting the cells of its cells panel. The cell list is built lazily on first access from
 * the children of the element named PART_GridViewCellsPanel, then cached. AssignReference clears
 * the cache, so a row bound to a new reference rebuilds the list from the new element tree.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GridViewExpandableRow : GridViewRow
    {
        #region Public
        public bool IsExpanded
	    {
		    get 
		    { 
			    return (bool)this.GetProperty(GridViewExpandableRow.isExpandedProperty);
            }
		    set
		    { 
			    this.SetProperty(GridViewExpandableRow.isExpandedProperty,value);
            }
	    }

        /// <summary>
        /// Built once and reused; later changes to the panel's children are not seen until
        /// AssignReference resets the cache.
        /// </summary>
        public IList<GridViewCell> ExpandableCells
	    {
		    get
		    {
                if (this.cells == null)
                {
                    this.cells = new List<GridViewCell>();
                    foreach (FrameworkElement control in this.CellsPanel.Children)
                    {
                        cells.Add(control.As<GridViewCell>());
                    }
                }
                
                return this.cells;
            }
	    }

        public override string XamlTag
        {
            get
            {
                return Mappings.Get("gridviewexpandablerow");
            }
        }

        private FrameworkElement CellsPanel
        {
            get 
            { 
                return this.Find.ByName("PART_GridViewCellsPanel");
            }
        }

        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("gridviewexpandablerow", "gridviewexpandablerow");
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.cells = null;
        }
        #endregion

        #region Private
        /// <summary>
        /// Shared by every instance; reads and writes go through the automation property named
        /// IsExpanded, typed as bool.
        /// </summary>
        static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));
        private IList<GridViewCell> cells;
        #endregion
    }
}
