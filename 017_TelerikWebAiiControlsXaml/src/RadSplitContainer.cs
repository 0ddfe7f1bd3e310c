/*
 * Wraps one split container of a docking layout and lists what its ProportionalStackPanel directly
 * holds. Pane groups and nested split containers are found by XamlTag and cached on first read.
 * AssignReference drops both caches. DockResizer and CenterPoint are computed on each read.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadSplitContainer : ItemsControl, IRadSplitContainer
    {
        private IList<IRadPaneGroup> paneGroups;
        private IList<IRadSplitContainer> splitContainers;

        public RadSplitContainer()
            : base()
        {
        }

        /// <summary>
        /// Keeps direct panel children tagged as pane groups. A missing panel caches an empty list
        /// until AssignReference.
        /// </summary>
        public IList<IRadPaneGroup> PaneGroups
        {
            get
            {
                if (paneGroups == null)
                {
                    paneGroups = new List<IRadPaneGroup>();
                    FrameworkElement panel = ItemPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement group in panel.Children)
                        {
                            if (PaneGroupXamlTag.Equals(group.XamlTag))
                            {
                                paneGroups.Add(group.CastAs<RadPaneGroup>());
                            }
                        }
                    }
                }

                return paneGroups;
            }
        }

        /// <summary>
        /// A child counts as a nested container when its XamlTag equals this container's own tag.
        /// Only one level is listed.
        /// </summary>
        public IList<IRadSplitContainer> SplitContainers
        {
            get
            {
                if (splitContainers == null)
                {
                    this.splitContainers = new List<IRadSplitContainer>();
                    FrameworkElement panel = ItemPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement container in panel.Children)
                        {
                            if (this.XamlTag.Equals(container.XamlTag))
                            {
                                this.splitContainers.Add(container.CastAs<RadSplitContainer>());
                            }
                        }
                    }
                }

                return this.splitContainers;
            }
        }

        /// <summary>
        /// Looks only at the children of the first child, matching the name "DockResizer". Returns
        /// null when there are no children or no match.
        /// </summary>
        public RadGridResizer DockResizer
        {
            get
            {
                if (Children.Count > 0)
                {
                    foreach (FrameworkElement child in Children[0].Children)
                    {
                        if (("DockResizer").Equals(child.Name))
                        {
                            return child.CastAs<RadGridResizer>();
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Center of the on-screen rectangle, recomputed each read;
        /// ToolWindow.MoveAwayFromContainerCenter measures against it.
        /// </summary>
        public Point CenterPoint
        {
            get
            {
                return this.GetScreenRectangle().GetCenterPoint();
            }
        }

        private string PaneGroupXamlTag
        {
            get
            {
                return "radpanegroup";
            }
        }

        /// <summary>
        /// Searched by type name on every read, so both lists are built from whatever panel is
        /// found at that moment.
        /// </summary>
        private FrameworkElement ItemPanel
        {
            get
            {
                return this.Find.ByType("ProportionalStackPanel");
            }
        }

        /// <summary>
        /// Clears both caches so the next read searches the newly assigned element.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            this.paneGroups = null;
            this.splitContainers = null;
        }
    }
}
