/*
 * Models a navigation view item as a button. Its selected, focused, expanded and highlighted flags
 * and its Content string are each read and written through an automation property named after the
 * control property.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents the Xaml RadNavigationViewItem Control automation model. Encapsulate all the functionality
    /// of the Xaml RadNavigationViewItem Control.
    /// </summary>
    public class RadNavigationViewItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Button, IRadNavigationViewItem
	{
        #region Constructors
		/// <summary>
		/// Default ctor
		/// </summary>
		public RadNavigationViewItem()
		{
		}

        #endregion Constructors
        #region Private Properties

        /// <summary>
        /// Each descriptor pairs a control property name with the type declared for it. The getters
        /// below cast to that same type, so a descriptor's type and its getter's cast must stay in
        /// step.
        /// </summary>
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(Boolean));
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(Boolean));
        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(Boolean));
        private static AutomationProperty isHighlightedProperty = new AutomationProperty("IsHighlighted", typeof(Boolean));
        private static AutomationProperty contentProperty = new AutomationProperty("Content", typeof(string));
        #endregion
        #region Public Methods
        public bool IsSelected
        {
            // Setting IsSelected writes the property through SetProperty instead of simulating a
            // user click. The other setters work the same way.
            get { return (bool)this.GetProperty(RadNavigationViewItem.isSelectedProperty); }
            set { this.SetProperty(RadNavigationViewItem.isSelectedProperty, value); }
        }

        public bool IsFocused
        {
            get { return (bool)this.GetProperty(RadNavigationViewItem.isFocusedProperty); }
            set { this.SetProperty(RadNavigationViewItem.isFocusedProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetProperty(RadNavigationViewItem.isExpandedProperty); }
            set { this.SetProperty(RadNavigationViewItem.isExpandedProperty, value); }
        }

        public bool IsHighlighted
        {
            get { return (bool)this.GetProperty(RadNavigationViewItem.isHighlightedProperty); }
            set { this.SetProperty(RadNavigationViewItem.isHighlightedProperty, value); }
        }

        /// <summary>
        /// Content is declared as string, so the getter's cast expects the automation layer to
        /// return the content as text.
        /// </summary>
        public string Content
        {
            get { return (string)this.GetProperty(RadNavigationViewItem.contentProperty); }
            set { this.SetProperty(RadNavigationViewItem.contentProperty, value); }
        }

        #endregion
    }
}
