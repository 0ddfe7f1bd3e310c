/*
 * Wraps a WPF toolbar tray so tests can read its lock state and orientation and get the toolbars
 * it holds. The toolbars are children of the "PART_BandPanel" element whose XAML tag matches the
 * tag mapped for "radtoolbar". Each one is cast to RadToolBar, and the list is cached until
 * AssignReference clears it.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadToolBarTray : ItemsControl, IRadToolBarTray
    {
        #region Fields

        private static AutomationProperty isLockedProperty = new AutomationProperty("IsLocked", typeof(Boolean));
        private static AutomationProperty orientationProperty = new AutomationProperty("Orientation", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation));

        /// <summary>
        /// Cache for ItemElements; null until first built and after AssignReference.
        /// </summary>
        private IList<IRadToolBar> items;

        #endregion

        public RadToolBarTray()
            : base()
        {
        }

        #region Public => Properties

        /// <summary>
        /// Read-only: there is no setter for the locked flag.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return (bool)GetProperty(isLockedProperty);
            }
        }

        /// <summary>
        /// Built once on first access. Children whose tag does not equal ToolBarXamlTag are
        /// skipped, and if the band panel is missing an empty list is cached.
        /// </summary>
        public IList<IRadToolBar> ItemElements
        {
            get
            {
                if (items == null)
                {
                    items = new List<IRadToolBar>();
                    FrameworkElement panel = BandPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement el in panel.Children)
                        {
                            if (ToolBarXamlTag.Equals(el.XamlTag))
                                items.Add(el.CastAs<RadToolBar>());
                        }
                    }
                }
                return items;
            }
            
        }

        public ArtOfTest.WebAii.Silverlight.UI.Orientation Orientation
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Orientation) GetProperty(orientationProperty);
            }
            set
            {
                SetProperty(orientationProperty, value);
            }
        }

        #endregion

        #region Private => Properties

        /// <summary>
        /// The tag is resolved through Mappings.Get on every access instead of being written as a
        /// fixed string.
        /// </summary>
        private string ToolBarXamlTag
        {
            get
            {
                return Mappings.Get("radtoolbar");
            }
        }

        private FrameworkElement BandPanel
        {
            get
            {
                return Find.ByName("PART_BandPanel");
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Clears the cached toolbar list so it is rebuilt for the new reference.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            items = null;
        }

        #endregion
    }
}
