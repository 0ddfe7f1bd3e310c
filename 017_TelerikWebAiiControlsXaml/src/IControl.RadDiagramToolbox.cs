/*
 * Wraps a diagram toolbox element for UI tests, exposing its open state, selected index, groups
 * and the items in the selected tab. Items and groups are searched once and cached in fields.
 * AssignReference clears both caches so the next read searches the newly bound element. IsOpen and
 * SelectedIndex are read from the live element on every call.
 */
namespace Telerik.WebAii.Controls.Xaml {
    using System;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Control = ArtOfTest.WebAii.Silverlight.UI.Control;
    using Image = ArtOfTest.WebAii.Silverlight.UI.Image;
    using TextBlock = ArtOfTest.WebAii.Silverlight.UI.TextBlock;
    using System.Collections.Generic;

    public class RadDiagramToolbox : ArtOfTest.WebAii.Silverlight.UI.ContentControl, IRadDiagramToolbox {
        public RadDiagramToolbox() : base() {
        }

        private static AutomationProperty IsOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
        private static AutomationProperty selectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));

        private IList<IRadDiagramToolboxGroup> groups;
        private IList<IRadDiagramToolboxItem> items;

        /// <summary>
        /// Built on first read: children of the uniform grid are kept only when their XamlTag
        /// equals the lowercase tag exactly, and each is then cast to the item interface. If the
        /// grid is not found, the empty list is still cached. The list is not rebuilt when the
        /// selected tab changes; only AssignReference clears it.
        /// </summary>
        public IList<IRadDiagramToolboxItem> ToolboxItems {
            get {
                if (items == null) {
                    items = new List<IRadDiagramToolboxItem>();

                    if (RadUniformGrid != null) {
                        foreach (FrameworkElement frameworkElement in RadUniformGrid.Children) {
                            if ("raddiagramtoolboxitem".Equals(frameworkElement.XamlTag)) {
                                items.Add(frameworkElement.CastAs<IRadDiagramToolboxItem>());
                            }
                        }
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Looked up again on every read inside the presenter named SelectedTabContent, so it
        /// follows whichever tab is selected at that moment.
        /// </summary>
        private FrameworkElement RadUniformGrid {
            get { return Find.ByName<ContentPresenter>("SelectedTabContent").Find.ByType("RadUniformGrid"); }
        }

        public bool IsOpen {
            get { return (bool)this.GetProperty(IsOpenProperty); }
        }

        public int SelectedIndex {
            get { return (int)this.GetProperty(selectedIndexProperty); }
        }

        /// <summary>
        /// Returns all of the available Groups in the RadDiagramToolbox.
        /// </summary>
        public IList<IRadDiagramToolboxGroup> GroupsInRadDiagramToolbox {
            get {
                if (groups == null) {
                    groups = Find.AllByType<IRadDiagramToolboxGroup>();
                }
                return groups;
            }
        }

        /// <summary>
        /// Assigns a new reference to the Element wrapper.
        /// </summary>
        public override void AssignReference(AutomationReference reference) {
            base.AssignReference(reference);
            items = null;
            groups = null;
        }

    }
}
