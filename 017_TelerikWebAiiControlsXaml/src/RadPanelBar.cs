/*
 * Wraps a panel bar and lists its items as the children of the first PanelBarPanel found inside it
 * whose XamlTag is exactly radpanelbaritem. Two caches, one per item type, are filled on first
 * read, kept even when empty, and cleared by AssignReference. Orientation is read and written
 * through an automation property.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using Silverlight = ArtOfTest.WebAii.Silverlight;
namespace Telerik.WebAii.Controls.Xaml
{
    public partial class RadPanelBar : Silverlight.UI.ItemsControl, IRadPanelBar
    {
        /// <summary>
        /// Cache behind Items; null means not built yet.
        /// </summary>
        private IList<RadPanelBarItem> items;
        /// <summary>
        /// Cache behind ItemElements, built independently of items.
        /// </summary>
        private IList<IRadPanelBarItem> itemElements;

        #region Constructor

        public RadPanelBar() : base() { }

        #endregion

        #region Properties

        private static Silverlight.AutomationProperty orientationProperty = new Silverlight.AutomationProperty("Orientation", typeof(Silverlight.UI.Orientation));

        public Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (Silverlight.UI.Orientation)this.GetProperty(orientationProperty);
            }
            set
            {
                this.SetProperty(orientationProperty, value);
            }
        }

        public IList<IRadPanelBarItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadPanelBarItem>();
                    // With no PanelBarPanel found, an empty list is cached.
                    Silverlight.FrameworkElement panel = PanelBarPanel;
                    if (panel != null)
                    {
                        foreach (Silverlight.FrameworkElement item in panel.Children)
                        {
                            // The tag compare is exact, unlike the lower-casing used for menu
                            // items, so only a tag spelled in lower case matches.
                            if ("radpanelbaritem".Equals(item.XamlTag))
                            {
                                // Each match is cast to the interface type; the Items list casts
                                // to the concrete class instead.
                                itemElements.Add(item.CastAs<IRadPanelBarItem>());
                            }
                        }
                    }
                }
                return itemElements;
            }
        }

        /// <summary>
        ///Use .ItemElements instead. 
        /// </summary>
        [Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadPanelBarItem> Items
        {
            get
            {
                if (items == null)
                {
                    items = new List<RadPanelBarItem>();
                    Silverlight.FrameworkElement panel = PanelBarPanel;
                    if (panel != null)
                    {
                        foreach (Silverlight.FrameworkElement item in panel.Children)
                        {
                            if ("radpanelbaritem".Equals(item.XamlTag))
                            {
                                items.Add(item.CastAs<RadPanelBarItem>());
                            }
                        }
                    }
                }
                return items;
            }
        }

        private Silverlight.FrameworkElement PanelBarPanel
        {
            get
            {
                // The panel is found by its type name given as a string.
                return this.Find.ByType("PanelBarPanel");
            }
        }

        #endregion

        #region Overriden Methods

        public override void AssignReference(Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clears both caches so items of the previously bound element are not returned.
            items = null;
            itemElements = null;
        }

        #endregion
    }
}
