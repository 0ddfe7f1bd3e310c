/*
 * Wraps a top-level menu and lists its items as the children of the first RadWrapPanel found
 * inside it whose tag base is radmenuitem, compared case-insensitively. Each of the two item lists
 * is built and cached on first read, even when empty, and both are cleared when AssignReference
 * binds a new element. Orientation is read and written through an automation property.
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
    public partial class RadMenu: RadMenuBase, IRadMenu
    {
        /// <summary>
        /// Cache behind Items; null means not built yet.
        /// </summary>
        private IList<RadMenuItem> items;
        /// <summary>
        /// Cache behind ItemElements, filled independently of items.
        /// </summary>
        private IList<IRadMenuItem> itemElements;

        #region Constructor

        public RadMenu() : base() { }

        #endregion

        #region Properties

        public IList<IRadMenuItem> ItemElements
        {
            get
            {
                if (itemElements == null)
                {
                    itemElements = new List<IRadMenuItem>();
                    // If no wrap panel is found, an empty list is cached.
                    Silverlight.FrameworkElement wrapPanel = this.Find.ByType("RadWrapPanel");
                    if (wrapPanel != null)
                    {
                        foreach (Silverlight.FrameworkElement item in wrapPanel.Children)
                        {
                            // The tag base is lower-cased before the compare, so RadMenuItem
                            // matches and children with other tags are skipped.
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                itemElements.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }
                return itemElements;
            }
        }

        /// <summary>
        /// Use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use .ItemElements instead.")]
        public IList<RadMenuItem> Items
        {
            get
            {
                if (items == null)
                {
                    // Same walk as ItemElements into a separate list typed as the concrete item
                    // class.
                    items = new List<RadMenuItem>();
                    Silverlight.FrameworkElement wrapPanel = this.Find.ByType("RadWrapPanel");
                    if (wrapPanel != null)
                    {
                        foreach (Silverlight.FrameworkElement item in wrapPanel.Children)
                        {
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                items.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }
                return items;
            }
        }

        private static Silverlight.AutomationProperty orientationProperty = new Silverlight.AutomationProperty("Orientation", typeof(Silverlight.UI.Orientation));

        public Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (Silverlight.UI.Orientation)this.GetProperty(orientationProperty);
            }
            set
            {
                // Writes the value to the live control through the automation property.
                this.SetProperty(orientationProperty, value);
            }
        }

        #endregion

        #region Overriden Methods

        public override void AssignReference(Silverlight.AutomationReference reference)
        {
            // Clears both caches so the next read uses the new element's tree.
            base.AssignReference(reference);
            items = null;
            itemElements = null;
        }

        #endregion
    }
}
