/*
 * Wraps an expandable layout-control group for UI automation. It reads and writes the live
 * control's IsExpanded, IsExpandable and Header, and reads Orientation, through static
 * AutomationProperty descriptors. It finds its header and item panels by XAML tag, and its child
 * items come from LayoutControlGroupBase.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlExpanderGroup : LayoutControlGroupBase
    {
        /// <summary>
        /// Static descriptor shared by all instances; the name string must match the live control's
        /// property, and the declared type is what the getter casts to.
        /// </summary>
        private static AutomationProperty isExpandedPropery =
          new AutomationProperty("IsExpanded", typeof(bool));

        private static AutomationProperty isExpandableProperty =
            new AutomationProperty("IsExpandable", typeof(bool));

        private static AutomationProperty headerProperty =
            new AutomationProperty("Header", typeof(string));

        private static AutomationProperty orientationProperty =
          new AutomationProperty("Orientation", typeof(Orientation));
        #region Properties

        public bool IsExpanded
        {
            get
            {
                return (bool)this.GetProperty(isExpandedPropery);
            }
            set
            {
                this.SetProperty(isExpandedPropery, value);
            }
        }

        public bool IsExpandable
        {
            get
            {
                return (bool)this.GetProperty(isExpandableProperty);
            }
            set
            {
                this.SetProperty(isExpandableProperty, value);
            }
        }


        public string Header
        {
            get
            {
                return (string)this.GetProperty(headerProperty);
            }
            set
            {
                this.SetProperty(headerProperty, value);
            }
        }

        /// <summary>
        /// Read-only here: there is no setter, so a test can only observe the orientation.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// Searches this element's subtree on every access for the first element tagged
        /// LayoutTransformControl; nothing is cached.
        /// </summary>
        public FrameworkElement HeaderPanel
        {
            get
            {
                return Find.ByExpression(new XamlFindExpression("XamlTag=LayoutTransformControl"));
            }
        }

        /// <summary>
        /// Runs the same search as LayoutControlGroupBase.LayoutControlPanel and returns the same
        /// element under another name.
        /// </summary>
        public FrameworkElement ItemsPanel
        {
            get
            {
                return Find.ByExpression(new XamlFindExpression("XamlTag=LayoutControlPanel"));
            }
        }

        #endregion Properties
    }
}
