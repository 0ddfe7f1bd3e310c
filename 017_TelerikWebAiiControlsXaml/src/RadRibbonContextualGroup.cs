/*
 * Wraps a ribbon contextual group for tests and reads and writes four of its properties by name.
 * Each static AutomationProperty pairs a property name with its type. Every getter and setter
 * passes that descriptor to GetProperty or SetProperty, so a read and a write of the same property
 * address the same named value.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Handles automation requests for RadRibbonContextualGroup objects.
    /// </summary>
    public class RadRibbonContextualGroup : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        /// <summary>
        /// Static fields, so all instances share one descriptor per property.
        /// </summary>
        static AutomationProperty isActiveProperty = new AutomationProperty("IsActive", typeof(bool));
        static AutomationProperty selectFirstTabOnActivationProperty = new AutomationProperty("SelectFirstTabOnActivation", typeof(bool));
        static AutomationProperty headerProperty = new AutomationProperty("Header", typeof(string));
        static AutomationProperty groupNameProperty = new AutomationProperty("GroupName", typeof(string));

        public override string XamlTag
        {
            get
            {
                return "RadRibbonContextualGroup";
            }
        }

        /// <summary>
        /// Setting stores nothing locally. The value goes straight to SetProperty, and the next
        /// read fetches it again through GetProperty.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetProperty(isActiveProperty); }
            set { SetProperty(isActiveProperty, value); }
        }

        public bool SelectFirstTabOnActivation
        {
            get { return (bool)GetProperty(selectFirstTabOnActivationProperty); }
            set { SetProperty(selectFirstTabOnActivationProperty, value); }
        }

        public string Header
        {
            get { return (string)GetProperty(headerProperty); }
            set { SetProperty(headerProperty, value); }
        }

        public string GroupName
        {
            get { return (string)GetProperty(groupNameProperty); }
            set { SetProperty(groupNameProperty, value); }
        }
    }
}
