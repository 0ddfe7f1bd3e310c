/*
 * Reads a docking pane's state flags and auto-hide sizes from named automation properties, and
 * adjusts clicking and parent refresh for panes. Each getter fetches its value anew and unboxes it
 * to the declared type. Click hovers before clicking, and RefreshParent refreshes the nearest
 * enclosing RadPaneGroup, if there is one.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{    
    public class RadPane : RadTabItem, IRadPane
    {
        public bool IsLastInGroup
        {
            get
            {
                return (bool)GetProperty(isLastInGroupProperty);
            }
        }

        public bool IsPinned
        {
            get
            {
                return (bool)GetProperty(isPinnedProperty);
            }
        }

        public bool IsHidden
        {
            get
            {
                return (bool)GetProperty(isHiddenProperty);
            }
        }

        public bool IsInDocumentHost
        {
            get
            {
                return (bool)GetProperty(isInDocumentHostProperty);
            }
        }

        public bool CanFloat
        {
            get
            {
                return (bool)GetProperty(canFloatProperty);
            }
        }

        public bool CanDockInDocumentHost
        {
            get
            {
                return (bool)GetProperty(canDockInDocumentHostProperty);
            }
        }

        public double AutoHideWidth
        {
            get
            {
                return (double)GetProperty(autoHideWidthProperty);
            }
        }

        public double AutoHideHeight
        {
            get
            {
                return (double)GetProperty(autoHideHeightProperty);
            }
        }

        public bool IsActive
        {
            get
            {
                return (bool)GetProperty(IsActiveProperty);
            }
        }

        /// <summary>
        /// The hover is sent before the base click, so the pointer is already over the pane when
        /// the click happens.
        /// </summary>
        public override void Click()
        {
            this.User.HoverOver();

            base.Click();
        }

        /// <summary>
        /// Looks up the nearest RadPaneGroup ancestor and refreshes it; when that lookup returns
        /// null, nothing is refreshed.
        /// </summary>
        internal override void RefreshParent()
        {
            RadPaneGroup parent = this.Parent<RadPaneGroup>();

            if (null != parent)
            {
                parent.Refresh();
            }
        }

        /// <summary>
        /// Each entry names the automation property that the getter of the same name reads; the
        /// declared type must match the unboxing cast there.
        /// </summary>
        static AutomationProperty isLastInGroupProperty = new AutomationProperty("IsLastInGroup", typeof(bool));
        static AutomationProperty isPinnedProperty = new AutomationProperty("IsPinned", typeof(bool));
        static AutomationProperty isHiddenProperty = new AutomationProperty("IsHidden", typeof(bool));
        static AutomationProperty isInDocumentHostProperty = new AutomationProperty("IsInDocumentHost", typeof(bool));
        static AutomationProperty canFloatProperty = new AutomationProperty("CanFloat", typeof(bool));
        static AutomationProperty canDockInDocumentHostProperty = new AutomationProperty("CanDockInDocumentHost", typeof(bool));
        static AutomationProperty autoHideWidthProperty = new AutomationProperty("AutoHideWidth", typeof(double));
        static AutomationProperty autoHideHeightProperty = new AutomationProperty("AutoHideHeight", typeof(double));
        static AutomationProperty IsActiveProperty = new AutomationProperty("IsActive", typeof(bool));
    }
}
