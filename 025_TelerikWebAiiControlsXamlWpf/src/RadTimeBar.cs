using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight RadTimeBar control.
    /// </summary>
    public class RadTimeBar : ContentControl
    {
        #region Fields
        /// <summary>
        /// Period values are exchanged as strings, so callers format and parse dates themselves.
        /// </summary>
        private static AutomationProperty selectionStartProperty = new AutomationProperty("SelectionStart", typeof(string));
        private static AutomationProperty selectionEndProperty = new AutomationProperty("SelectionEnd", typeof(string));
        private static AutomationProperty visiblePeriodStartProperty = new AutomationProperty("VisiblePeriodStart", typeof(string));
        private static AutomationProperty visiblePeriodEndProperty = new AutomationProperty("VisiblePeriodEnd", typeof(string));     
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the RadTimeBar class.
        /// </summary>
        public RadTimeBar()
        {
        }
        #endregion

        #region Properties          
            /// <summary>
            /// Gets a TimeBarStackPanel that can be found inside the RadTimeBar.
            /// </summary>
            public TimeBarStackPanel StackPanel
            {
                get
                {
                    // Each part getter searches anew and returns the first match only.
                    return this.Find.ByType<TimeBarStackPanel>();
                }
            }

            /// <summary>
            /// Gets an ItemContainer that can be found inside the RadTimeBar.
            /// </summary>
            public ItemContainer ItemContainer
            {
                get
                {
                    return this.Find.ByType<ItemContainer>();
                }
            }

            /// <summary>
            /// Gets a GroupContainer that can be found inside the RadTimeBar.
            /// </summary>
            public GroupContainer GroupContainer
            {
                get
                {
                    return this.Find.ByType<GroupContainer>();
                }
            }

            /// <summary>
            /// Gets a TimeBarPanel that can be found inside the RadTimeBar.
            /// </summary>
            public TimeBarPanel TimeBarPanel
            {
                get
                {
                    return this.Find.ByType<TimeBarPanel>();
                }
            }

            /// <summary>
            /// Gets a TimeBarContentPanel that can be found inside the RadTimeBar.
            /// </summary>
            public TimeBarContentPanel TimeBarContentPanel
            {
                get
                {
                    return this.Find.ByType<TimeBarContentPanel>();
                }
            }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radtimebar";
            }
        }

        /// <summary>
        /// Gets the SelectionVisibilityIndicators that are currently visible in the current <see cref="RadTimeBar"/>.
        /// </summary>
        public IList<SelectionVisibilityIndicator> SelectionVisibilityIndicators
        {
            get
            {
                // Searched on every read, so the list reflects indicators present at that moment.
                return this.Find.AllByType<SelectionVisibilityIndicator>();
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current RadTimeBar.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        /// <summary>
        /// Gets or sets the selection start of the RadTimeBar instance.
        /// </summary>
        public string SelectionStart
        {
            get
            {
                // Reads the live value from the running control rather than a stored copy.
                return (string)this.GetProperty(RadTimeBar.selectionStartProperty);
            }
            set
            {
                // Writes straight to the running control; the value must be a string the control
                // accepts for that property.
                this.SetProperty(RadTimeBar.selectionStartProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selection end of the RadTimeBar instance.
        /// </summary>
        public string SelectionEnd
        {
            get
            {
                return (string)this.GetProperty(RadTimeBar.selectionEndProperty);
            }
            set
            {
                this.SetProperty(RadTimeBar.selectionEndProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visible period start of the RadTimeBar instance.
        /// </summary>
        public string VisiblePeriodStart
        {
            get
            {
                // Live value read, as with the selection properties.
                return (string)this.GetProperty(RadTimeBar.visiblePeriodStartProperty);
            }

            set
            {
                this.SetProperty(RadTimeBar.visiblePeriodStartProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visible period end of the RadTimeBar instance.
        /// </summary>
        public string VisiblePeriodEnd
        {
            get
            {
                return (string)this.GetProperty(RadTimeBar.visiblePeriodEndProperty);
            }

            set
            {
                // Setting start and end separately can leave an in-between state where start is
                // past end.
                this.SetProperty(RadTimeBar.visiblePeriodEndProperty, value);
            }
        }
    }
}
