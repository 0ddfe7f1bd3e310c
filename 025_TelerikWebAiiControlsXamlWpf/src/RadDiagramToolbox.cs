using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramToolbox control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramToolbox"/>
    /// </summary>
    public class RadDiagramToolbox : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadDiagramToolbox
    {
        private IList<IRadDiagramToolboxGroup> groups;
        private static AutomationProperty IsOpenProperty = new AutomationProperty(@"IsOpen", typeof(bool));

        private static AutomationProperty selectedIndexProperty = new AutomationProperty(@"SelectedIndex", typeof(int));

        private IList<IRadDiagramToolboxItem> items;

        /// <summary>
        /// Gets a list of all the IRadDiagramToolboxItem in this RadDiagramToolbox. <seealso cref="IRadDiagramToolboxItem"/>
        /// </summary>
        public IList<IRadDiagramToolboxItem> ToolboxItems
        {
            get
            {
                // The list is built once and reused until AssignReference clears it, so items
                // added to the toolbox later are not seen until the reference is reassigned.
                if (items == null)
                {
                    items = new List<IRadDiagramToolboxItem>();
                    // The grid lookup runs a fresh visual-tree search on every access; the loop
                    // below searches again rather than reusing this result.
                    var grid = RadUniformGrid;
                    if (grid != null)
                    {
                        foreach (var item in RadUniformGrid.Children)
                        {
                            // Only children whose XamlTag is exactly the lowercase
                            // "raddiagramtoolboxitem" are kept; other children of the grid are
                            // skipped, and a missing grid leaves the list empty rather than null.
                            if ("raddiagramtoolboxitem".Equals(item.XamlTag))
                            {
                                items.Add(item.CastAs<IRadDiagramToolboxItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        private FrameworkElement RadUniformGrid
        {
            get
            {
                // The items live only under the content presenter of the selected tab, so
                // switching tabs changes what this finds.
                return Find
                        .ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter>("SelectedTabContent")
                        .Find.ByType("RadUniformGrid");
            }
        }

        /// <summary>
        /// Gets whether the RadDiagramToolbox is opened or not. 
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // The cast throws if the property comes back null or as a non-bool value.
                return (bool)this.GetProperty(IsOpenProperty);
            }
        }

        /// <summary>
        /// Gets the selected index of the RadDiagramToolbox
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return (int)this.GetProperty(selectedIndexProperty);
            }
        }

        /// <summary>
        /// Gets a list of all the IRadDiagramToolboxGroup in this RadDiagramToolbox. <seealso cref="IRadDiagramToolboxGroup"/>
        /// </summary>
        public IList<IRadDiagramToolboxGroup> GroupsInRadDiagramToolbox
        {
            get
            {
                if (groups == null)
                {
                    // Cached like ToolboxItems and cleared only in AssignReference.
                    groups = this.Find.AllByType<IRadDiagramToolboxGroup>();
                }
                return groups;
            }
        }

        /// <summary>
        ///  Override that guarantees recycling of find results
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            // Cached lists belong to the old visual tree, so both are dropped here and rebuilt on
            // next access.
            base.AssignReference(reference);
            items = null;
            groups = null;
        }
    }
}
