/*
 * Exposes a grid group panel to tests. Items searches the element's tree for every group panel
 * item on each read, and Text reads the panel's caption from its named text block. The explicit
 * interface members hand out the same data as interface types.
 */
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewGroupPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, Telerik.WebAii.Controls.Xaml.GridView.GroupPanel.IGridViewGroupPanel
    {
        private IList<GridViewGroupPanelItem> items;

        public IList<GridViewGroupPanelItem> Items
        {
            get
            {				
				this.items = this.Find.AllByType<GridViewGroupPanelItem>();
                return this.items;
            }
        }

		public override string Text
		{
			get
			{
				return this.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>("panelText").Text;
			}
		}

		public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
		{
			base.AssignReference(reference);
			this.items = null;
		}
		#region IGridViewGroupPanel Members

		IList<IGridViewGroupPanelItem> IGridViewGroupPanel.Items
		{
			get
			{
				// Casts each item into a new list, because an IList of the concrete type can't be
				// returned as an IList of the interface.
				return this.Items.Select(i => (IGridViewGroupPanelItem)i).ToList();
			}
		}

		#endregion
	}
}
