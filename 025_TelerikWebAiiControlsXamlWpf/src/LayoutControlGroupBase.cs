/*
 * Shared base for layout-control groups that finds the inner panel tagged LayoutControlPanel and
 * exposes that panel's children as the group's items.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml.Wpf;


namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlGroupBase : ItemsControl
    {
        #region Properties

        public FrameworkElement LayoutControlPanel
        {
            get
            {
                return Find.ByExpression(new XamlFindExpression("XamlTag=LayoutControlPanel"));
            }
        }

        /// <summary>
        /// Runs a fresh search on each access, so the list reflects the tree at that moment; it
        /// holds the panel's direct children only, not nested descendants.
        /// </summary>
        public IList<FrameworkElement> Items
        {
            get
            {
                return Find.ByExpression(new XamlFindExpression("XamlTag=LayoutControlPanel")).Children;
            }
        }

        #endregion Properties
    }
}
