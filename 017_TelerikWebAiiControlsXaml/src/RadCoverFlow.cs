/*
 * Exposes a cover flow control to test code as read-only property values and a cached list of its
 * items. Each scalar property reads one live value through GetProperty, using a static
 * AutomationProperty descriptor, and casts it to the CLR type that descriptor declares. CoverItems
 * searches the element found by type "CoverFlowPanel" and wraps each child whose XAML tag matches
 * the mapped item tag. The list is built on first read and reused. AssignReference drops it so the
 * next read rebuilds it against the new element.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadCoverFlow in the automation infrastructure.
    /// </summary>
    public class RadCoverFlow : ListBox
    {
        #region Ctor

        public RadCoverFlow()
        {
        }

        #endregion Ctor

        #region Properties

        public IList<RadCoverFlowItem> CoverItems
        {
            get
            {
                // The list is built once and then reused, so it shows the tree as it was at first
                // read. Items added or removed later appear only after AssignReference clears the
                // cache.
                if (items == null)
                {
                    items = new List<RadCoverFlowItem>();

                    // The panel is located by tag name rather than by a typed wrapper. If no panel
                    // is found, an empty list is cached and returned, and the search is not
                    // repeated until the cache is reset.
                    FrameworkElement panel = this.Find.ByType("CoverFlowPanel");
                    if (panel != null)
                    {
                        foreach (var child in panel.Children)
                        {
                            // The test is an exact, case-sensitive string match against the mapped
                            // tag, so children with any other tag are skipped. Kept items stay in
                            // panel.Children order.
                            if (ItemXamlTag.Equals(child.XamlTag))
                            {
                                // CastAs wraps the same underlying child as a RadCoverFlowItem,
                                // which gives access to that item's loading flags, image and
                                // Click.
                                items.Add(child.CastAs<RadCoverFlowItem>());
                            }
                        }
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// The distance of the item from the centre.
        /// </summary>
        public double CameraDistance
        {
            get
            {
                return (double)GetProperty(cameraDistanceProperty);
            }
        }

        /// <summary>
        /// The rotation in degrees applied to the item.
        /// </summary>
        public double CameraRotation
        {
            get
            {
                return (double)GetProperty(cameraRotationProperty);
            }
        }

        /// <summary>
        /// The rotation in degrees applied to the current item.
        /// </summary>
        public double RotationY
        {
            get
            {
                return (double)GetProperty(rotationYProperty);
            }
        }

        /// <summary>
        /// Gets the current scale property value.
        /// </summary>
        public double ItemScale
        {
            get
            {
                return (double)GetProperty(itemScaleProperty);
            }
        }

        /// <summary>
        /// DistanceBetweenItems property value.
        /// </summary>
        public double DistanceBetweenItems
        {
            get
            {
                return (double)GetProperty(distanceBetweenItemsProperty);
            }
        }

        /// <summary>
        /// Gets the currently set item change delay.
        /// </summary>
        public TimeSpan ItemChangeDelay
        {
            get
            {
                return (TimeSpan)GetProperty(itemChangeDelayProperty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current item has reflection enabled.
        /// </summary>
        public bool IsReflectionEnabled
        {
            get
            {
                return (bool)GetProperty(isReflectionEnabledProperty);
            }
        }

        /// <summary>
        /// Gets the currently set DistanceFromSelectedItem property value.
        /// </summary>
        public double DistanceFromSelectedItem
        {
            get
            {
                return (double)GetProperty(distanceFromSelectedItemProperty);
            }
        }

        /// <summary>
        /// Gets the OffsetX property value.
        /// </summary>
        public double OffsetX
        {
            get
            {
                return (double)GetProperty(offsetXProperty);
            }
        }

        /// <summary>
        /// Gets the OffsetY property value.
        /// </summary>
        public double OffsetY
        {
            get
            {
                return (double)GetProperty(offsetYProperty);
            }
        }

        private string ItemXamlTag
        {
            get
            {
                // The mapping is looked up again on every read, so the CoverItems loop performs
                // one lookup per child.
                return Mappings.Get("radcoverflowitem");
            }
        }

        /// <summary>
        /// Runs when the wrapper is pointed at an element. The base call has to come first so the
        /// instance is bound before the cache is reset.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Without this reset, CoverItems would keep returning wrappers built for the
            // previously assigned element.
            items = null;
        }
        #endregion Properties


 
        /// <summary>
        /// Each descriptor pairs a property name with the type its getter casts to. If the live
        /// value has a different type, the cast in the getter throws.
        /// </summary>
        private static AutomationProperty cameraDistanceProperty = new AutomationProperty("CameraDistance", typeof(double));
        private static AutomationProperty cameraRotationProperty = new AutomationProperty("CameraRotation", typeof(double));
        private static AutomationProperty rotationYProperty = new AutomationProperty("RotationY", typeof(double));
        private static AutomationProperty itemScaleProperty = new AutomationProperty("ItemScale", typeof(double));
        private static AutomationProperty distanceBetweenItemsProperty = new AutomationProperty("DistanceBetweenItems", typeof(double));
        /// <summary>
        /// This one value is read as a TimeSpan rather than a number, so its getter casts to
        /// TimeSpan.
        /// </summary>
        private static AutomationProperty itemChangeDelayProperty = new AutomationProperty("ItemChangeDelay", typeof(TimeSpan));
        private static AutomationProperty isReflectionEnabledProperty = new AutomationProperty("IsReflectionEnabled", typeof(bool));
        private static AutomationProperty distanceFromSelectedItemProperty = new AutomationProperty("DistanceFromSelectedItem", typeof(double));
        private static AutomationProperty offsetXProperty = new AutomationProperty("OffsetX", typeof(double));
        private static AutomationProperty offsetYProperty = new AutomationProperty("OffsetY", typeof(double));
        private IList<RadCoverFlowItem> items;
    }
}
