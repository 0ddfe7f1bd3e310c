/*
 * Exposes a toolbar tray to test code. It reads IsLocked, gets or sets Orientation, and lists the
 * toolbars placed in the tray. Both toolbar lists come from the children of the element named
 * "PART_BandPanel", keeping only those whose XAML tag is exactly "radtoolbar". Items is typed as
 * the concrete RadToolBar and ItemElements as IRadToolBar. Each list is built on first read,
 * cached separately, and cleared together in AssignReference.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadToolBarTray in the automation infrastructure.
    /// </summary>
    public class RadToolBarTray : ItemsControl, IRadToolBarTray
    {
        #region Ctor

        public RadToolBarTray()
        {
        }

        #endregion Ctor

        public bool IsLocked
        {
            get
            {
                return (bool)GetProperty(isLockedProperty);
            }
        }

        [System.Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadToolBar> Items
        {
            get
            {
                // Built once and cached. If the band panel is missing, an empty list is cached.
                if (items == null)
                {
                    items = new List<RadToolBar>();

                    FrameworkElement panel = this.BandPanel;

                    if (panel != null)
                    {
                        foreach (var child in panel.Children)
                        {
                            // This is a case-sensitive match on XamlTag. RadContextMenu, by
                            // contrast, lowercases XamlTagBase before comparing. Any child with a
                            // different tag is left out.
                            if ("radtoolbar".Equals(child.XamlTag))
                            {
                                items.Add(child.CastAs<RadToolBar>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        public IList<IRadToolBar> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadToolBar>();

                    FrameworkElement panel = this.BandPanel;

                    if (panel != null)
                    {
                        foreach (var child in panel.Children)
                        {
                            if ("radtoolbar".Equals(child.XamlTag))
                            {
                                // Each list wraps the children separately, so Items and
                                // ItemElements hold different wrapper objects for the same
                                // toolbars.
                                itemElements.Add(child.CastAs<RadToolBar>());
                            }
                        }
                    }
                }

                return itemElements;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the dimension by which child controls are arranged.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)GetProperty(orientationProperty);
            }
            set
            {
                // SetProperty writes the value to the live element; no local copy is kept.
                SetProperty(orientationProperty, value);
            }
        }

        /// <summary>
        /// Clearing both caches makes the next read of either list rebuild from the newly assigned
        /// element instead of returning wrappers for the old one.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Reset to refresh again.
            items = null;
            itemElements = null;
        }

        private FrameworkElement BandPanel
        {
            get
            {
                // The lookup is untyped and happens on every read. It is reached only when a list
                // is being rebuilt.
                return this.Find.ByName("PART_BandPanel");
            }
        }

        private static AutomationProperty isLockedProperty = new AutomationProperty("IsLocked", typeof(bool));
        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(Orientation));
        private IList<RadToolBar> items;
        private IList<IRadToolBar> itemElements;
    }
}
