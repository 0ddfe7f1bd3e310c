/*
 * Lets test code read and change a WPF ScrollViewer's scroll settings and measurements. Each
 * property pairs a static AutomationProperty key, which holds a property name and an expected
 * type, with a wrapper property. The wrapper property casts what the inherited GetProperty
 * returns, or passes the new value to SetProperty under the same key. VerticalOffset and
 * HorizontalOffset only have getters; the other properties here can also be set. GetRealType names
 * the WPF type behind the wrapper.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF ScrollViewer
    /// </summary>
    public class ScrollViewer : ContentControl
    {

        /// <summary>
        /// AutomationProperty for CanContentScroll
        /// </summary>
        public static AutomationProperty CanContentScrollProperty = new AutomationProperty("CanContentScroll", typeof(Boolean));
        /// <summary>
        /// CanContentScroll
        /// </summary>
        public bool CanContentScroll
        {
            // Reads through the same static key the setter writes, so both accessors address one
            // property of the wrapped control.
            get
            {
                // The object from GetProperty is unboxed to bool, so a null result or a boxed
                // value of another type, such as the string "True", makes this cast throw instead
                // of being converted.
                return (bool)GetProperty(CanContentScrollProperty);
            }

            set
            {
                // The value is boxed and handed to SetProperty under CanContentScrollProperty;
                // nothing in this accessor checks it first.
                SetProperty(CanContentScrollProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for HorizontalScrollBarVisibility
        /// </summary>
        public static AutomationProperty HorizontalScrollBarVisibilityProperty = new AutomationProperty("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility));
        /// <summary>
        /// HorizontalScrollBarVisibility
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            // The key declares ScrollBarVisibility, the requested setting, while the Computed
            // properties further down declare Visibility, so the two groups are read back as
            // different enum types.
            get
            {
                // Unboxes straight to the ScrollBarVisibility enum named in the key; no parsing of
                // names happens here.
                return (ScrollBarVisibility)GetProperty(HorizontalScrollBarVisibilityProperty);
            }

            set
            {
                SetProperty(HorizontalScrollBarVisibilityProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for VerticalScrollBarVisibility
        /// </summary>
        public static AutomationProperty VerticalScrollBarVisibilityProperty = new AutomationProperty("VerticalScrollBarVisibility", typeof(ScrollBarVisibility));
        /// <summary>
        /// VerticalScrollBarVisibility
        /// </summary>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetProperty(VerticalScrollBarVisibilityProperty);
            }

            set
            {
                SetProperty(VerticalScrollBarVisibilityProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ComputedHorizontalScrollBarVisibility
        /// </summary>
        public static AutomationProperty ComputedHorizontalScrollBarVisibilityProperty = new AutomationProperty("ComputedHorizontalScrollBarVisibility", typeof(Visibility));
        /// <summary>
        /// ComputedHorizontalScrollBarVisibility
        /// </summary>
        public Visibility ComputedHorizontalScrollBarVisibility
        {
            // Read as Visibility rather than ScrollBarVisibility, matching the type given in
            // ComputedHorizontalScrollBarVisibilityProperty.
            get
            {
                return (Visibility)GetProperty(ComputedHorizontalScrollBarVisibilityProperty);
            }

            set
            {
                SetProperty(ComputedHorizontalScrollBarVisibilityProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ComputedVerticalScrollBarVisibility
        /// </summary>
        public static AutomationProperty ComputedVerticalScrollBarVisibilityProperty = new AutomationProperty("ComputedVerticalScrollBarVisibility", typeof(Visibility));
        /// <summary>
        /// ComputedVerticalScrollBarVisibility
        /// </summary>
        public Visibility ComputedVerticalScrollBarVisibility
        {
            // Follows the same Visibility-typed pattern as the horizontal computed property,
            // through its own key.
            get
            {
                return (Visibility)GetProperty(ComputedVerticalScrollBarVisibilityProperty);
            }

            set
            {
                SetProperty(ComputedVerticalScrollBarVisibilityProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for VerticalOffset
        /// </summary>
        public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));
        /// <summary>
        /// VerticalOffset
        /// </summary>
        public double VerticalOffset
        {
            // Getter only, so test code can read the vertical scroll position through this wrapper
            // but not assign it here; ContentVerticalOffset below is a separate key that does have
            // a setter.
            get
            {
                // Unboxed as double, the type its key declares; a boxed int such as 20 from
                // GetProperty would not widen to 20.0 but make the cast throw.
                return (double)GetProperty(VerticalOffsetProperty);
            }


        }



        /// <summary>
        /// AutomationProperty for HorizontalOffset
        /// </summary>
        public static AutomationProperty HorizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));
        /// <summary>
        /// HorizontalOffset
        /// </summary>
        public double HorizontalOffset
        {
            // Read-only in the same way as VerticalOffset, with its own key for the horizontal
            // position.
            get
            {
                return (double)GetProperty(HorizontalOffsetProperty);
            }


        }



        /// <summary>
        /// AutomationProperty for ContentVerticalOffset
        /// </summary>
        public static AutomationProperty ContentVerticalOffsetProperty = new AutomationProperty("ContentVerticalOffset", typeof(double));
        /// <summary>
        /// ContentVerticalOffset
        /// </summary>
        public double ContentVerticalOffset
        {
            get
            {
                return (double)GetProperty(ContentVerticalOffsetProperty);
            }

            // Unlike VerticalOffset, this offset is writable: the new double goes to SetProperty
            // under ContentVerticalOffsetProperty.
            set
            {
                SetProperty(ContentVerticalOffsetProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ContentHorizontalOffset
        /// </summary>
        public static AutomationProperty ContentHorizontalOffsetProperty = new AutomationProperty("ContentHorizontalOffset", typeof(double));
        /// <summary>
        /// ContentHorizontalOffset
        /// </summary>
        public double ContentHorizontalOffset
        {
            get
            {
                return (double)GetProperty(ContentHorizontalOffsetProperty);
            }

            set
            {
                SetProperty(ContentHorizontalOffsetProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ExtentWidth
        /// </summary>
        public static AutomationProperty ExtentWidthProperty = new AutomationProperty("ExtentWidth", typeof(double));
        /// <summary>
        /// ExtentWidth
        /// </summary>
        public double ExtentWidth
        {
            // Extent, scrollable and viewport sizes are each read and written through their own
            // key; no value is derived from another here, so ScrollableWidth is not computed from
            // ExtentWidth minus ViewportWidth but fetched as its own property.
            get
            {
                return (double)GetProperty(ExtentWidthProperty);
            }

            set
            {
                SetProperty(ExtentWidthProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ExtentHeight
        /// </summary>
        public static AutomationProperty ExtentHeightProperty = new AutomationProperty("ExtentHeight", typeof(double));
        /// <summary>
        /// ExtentHeight
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                return (double)GetProperty(ExtentHeightProperty);
            }

            set
            {
                SetProperty(ExtentHeightProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ScrollableWidth
        /// </summary>
        public static AutomationProperty ScrollableWidthProperty = new AutomationProperty("ScrollableWidth", typeof(double));
        /// <summary>
        /// ScrollableWidth
        /// </summary>
        public double ScrollableWidth
        {
            get
            {
                return (double)GetProperty(ScrollableWidthProperty);
            }

            set
            {
                SetProperty(ScrollableWidthProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ScrollableHeight
        /// </summary>
        public static AutomationProperty ScrollableHeightProperty = new AutomationProperty("ScrollableHeight", typeof(double));
        /// <summary>
        /// ScrollableHeight
        /// </summary>
        public double ScrollableHeight
        {
            get
            {
                return (double)GetProperty(ScrollableHeightProperty);
            }

            set
            {
                SetProperty(ScrollableHeightProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ViewportWidth
        /// </summary>
        public static AutomationProperty ViewportWidthProperty = new AutomationProperty("ViewportWidth", typeof(double));
        /// <summary>
        /// ViewportWidth
        /// </summary>
        public double ViewportWidth
        {
            // Viewport sizes follow the same double pattern; writing one does not update the
            // extent or scrollable values kept under other keys.
            get
            {
                return (double)GetProperty(ViewportWidthProperty);
            }

            set
            {
                SetProperty(ViewportWidthProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for ViewportHeight
        /// </summary>
        public static AutomationProperty ViewportHeightProperty = new AutomationProperty("ViewportHeight", typeof(double));
        /// <summary>
        /// ViewportHeight
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                return (double)GetProperty(ViewportHeightProperty);
            }

            set
            {
                SetProperty(ViewportHeightProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsDeferredScrollingEnabled
        /// </summary>
        public static AutomationProperty IsDeferredScrollingEnabledProperty = new AutomationProperty("IsDeferredScrollingEnabled", typeof(Boolean));
        /// <summary>
        /// IsDeferredScrollingEnabled
        /// </summary>
        public bool IsDeferredScrollingEnabled
        {
            get
            {
                // Same bool unboxing as CanContentScroll, with the same failure on a null or
                // non-bool result.
                return (bool)GetProperty(IsDeferredScrollingEnabledProperty);
            }

            set
            {
                SetProperty(IsDeferredScrollingEnabledProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the wrapped WPF type's assembly-qualified name: type, assembly, version,
            // culture and public key token separated by commas; the version is written into the
            // string rather than looked up.
            return @"System.Windows.Controls.ScrollViewer, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
