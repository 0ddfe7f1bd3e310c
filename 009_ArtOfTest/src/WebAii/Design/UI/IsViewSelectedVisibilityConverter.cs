/*
 * Shows an element only when the bound value is a PerformanceMainContentItem whose Title matches
 * this converter's Title, ignoring case. Any other value, including null, collapses it.
 */
using System;
using System.Windows;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public sealed class IsViewSelectedVisibilityConverter : SimpleSingleValueConverterExtensionBase
    {
        public String Title
        {
            get;
            set;
        }

        public override object Convert(object value)
        {
            Visibility visibility = Visibility.Collapsed;

            PerformanceMainContentItem contentItem = value as PerformanceMainContentItem;

            // OrdinalIgnoreCase makes "Memory" match "memory", with no culture rules applied.
            if (contentItem != null && contentItem.Title.Equals(Title, StringComparison.OrdinalIgnoreCase))
            {
                visibility = Visibility.Visible;
            }
            
            return visibility;
        }        
    }
}
