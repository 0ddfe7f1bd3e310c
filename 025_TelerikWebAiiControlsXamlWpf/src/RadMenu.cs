/*
 * Wraps a menu bar. Item wrappers are built lazily from the children of the first RadWrapPanel in
 * the subtree and cached. AssignReference clears the cache so that a rebound wrapper reads the new
 * element's items. Orientation is read and written on the live control using the Silverlight UI
 * Orientation type.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadMenu : RadMenuBase, IRadMenu
    {
        private IList<IRadMenuItem> itemElements;

        /// <summary>
        /// The fully qualified type matches the cast and setter of the Orientation property below.
        /// </summary>
        private static AutomationProperty orientationProperty =
           new AutomationProperty("Orientation", typeof(ArtOfTest.WebAii.Silverlight.UI.Orientation));

        #region Properties

        public IList<IRadMenuItem> ItemElements
        {
            get
            {
                if (this.itemElements == null)
                {
                    this.itemElements = new List<IRadMenuItem>();

                    // When no RadWrapPanel is found, the list stays empty and cached until the
                    // next AssignReference.
                    FrameworkElement items = Find.ByType("RadWrapPanel");

                    if (items != null)
                    {
                        foreach (FrameworkElement item in items.Children)
                        {
                            // Case-insensitive tag check; children that are not menu items are
                            // skipped.
                            if ("radmenuitem".Equals(item.XamlTagBase.ToLower()))
                            {
                                this.itemElements.Add(item.CastAs<RadMenuItem>());
                            }
                        }
                    }
                }

                return this.itemElements;
            }
        }
        public ArtOfTest.WebAii.Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Orientation)GetProperty(orientationProperty);
            }
            set
            {
                SetProperty(orientationProperty, value);
            }
        }


        #endregion Properties

        #region Methods

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Drops the cache so that ItemElements rebuilds from the newly assigned element.
            this.itemElements = null;
        }

        #endregion Methods
    }
}
