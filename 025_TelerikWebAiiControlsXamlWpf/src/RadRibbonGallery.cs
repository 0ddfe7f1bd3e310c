/*
 * Wraps a gallery control in a ribbon view so tests can read its compression settings and reach
 * the controls inside it. The scalar properties read automation properties. The button, scroll and
 * popup properties search the gallery's visual subtree again on every access. RadGalleryItems
 * builds its list once from the direct children of the first RadWrapPanel found and reuses that
 * list afterwards.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Selector = ArtOfTest.WebAii.Controls.Xaml.Wpf.Selector;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadRibbonGallery : Selector, IRadRibbonViewGallery
    {
        #region Fields

        /// <summary>
        /// Read with the string type, and the caller receives the value's text through ToString.
        /// </summary>
        private static AutomationProperty CompressedThresholdProperty = new AutomationProperty("CompressedThreshold",
            typeof (string));

        private static AutomationProperty IsCompressedProperty = new AutomationProperty("IsCompressed", typeof (bool));
        /// <summary>
        /// Filled on the first read of RadGalleryItems and reused from then on, so later changes to
        /// the visual tree are not reflected in this instance.
        /// </summary>
        private IList<IRadGalleryItem> galleryitems;

        #endregion

        #region Public Properties

        public string CompressedThreshold
        {
            get { return GetProperty(CompressedThresholdProperty).ToString(); }
        }

        public bool IsCompressed
        {
            get { return (bool) GetProperty(IsCompressedProperty); }
        }

        public IList<IRadRIbbonViewButton> RadRibbonButtons
        {
            get { return Find.AllByType<IRadRIbbonViewButton>(); }
        }

        public IList<IRadRibbonViewDropDownButton> RadRibbonDropDownButtons
        {
            get { return Find.AllByType<IRadRibbonViewDropDownButton>(); }
        }

        public IList<IRadGalleryItem> RadGalleryItems
        {
            get
            {
                // The list is built only once. If no wrap panel is found, the empty list is still
                // stored and returned on every later read.
                if (galleryitems == null)
                {
                    galleryitems = new List<IRadGalleryItem>();
                    FrameworkElement buttonspanel = RadWrapPanel;
                    if (buttonspanel != null)
                    {
                        foreach (FrameworkElement child in buttonspanel.Children)
                        {
                            // Only direct children of the wrap panel are checked, with a
                            // case-sensitive match on the tag, so nested items are not collected.
                            if ("radgalleryitem".Equals(child.XamlTag))
                            {
                                galleryitems.Add(child.CastAs<IRadGalleryItem>());
                            }
                        }
                    }
                }

                return galleryitems;
            }
        }

        #endregion

        #region Properties (WebAii Testing Control)

        private FrameworkElement RadWrapPanel
        {
            get { return Find.ByType("RadWrapPanel"); }
        }

        #endregion

        #region Properties

        public RadRibbonButton ScrollUpButton
        {
            get { return Find.ByName<RadRibbonButton>("ScrollUpButton"); }
        }

        public RadRibbonButton ScrollDownButton
        {
            get { return Find.ByName<RadRibbonButton>("ScrollDownButton"); }
        }

        public RadRibbonDropDownButton PopupButton
        {
            get { return Find.ByName<RadRibbonDropDownButton>("PopupButton"); }
        }

        #endregion
    }
}
