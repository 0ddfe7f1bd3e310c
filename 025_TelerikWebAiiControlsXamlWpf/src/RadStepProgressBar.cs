/*
 * Reads and sets a step progress bar's selected index through an automation property, and lists
 * its visible steps. Items refreshes the control, finds the ScrollViewer named PART_ScrollViewer,
 * and gathers the visible RadStepProgressBarItem elements under it. These go into a new list
 * stored in the items field.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class RadStepProgressBar : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, IRadStepProgressBar, IContentControl, IControl, IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        private List<RadStepProgressBarItem> items;
        /// <summary>
        /// Shared by all instances. It maps SelectedIndex to the control's property of that name,
        /// which is read back as an int.
        /// </summary>
        private static AutomationProperty selectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));

        public RadStepProgressBar()
        {
        }

        public int SelectedIndex
        {
            get
            {
                return (int) base.GetProperty(selectedIndexProperty);
            }
            set
            {
                base.SetProperty(selectedIndexProperty, value);
            }
        }

        public List<RadStepProgressBarItem> Items
        {
            get
            {
                base.Refresh();
                ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollViewer viewer = base.Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollViewer>("PART_ScrollViewer");
                // The field is replaced before the null check, so if the viewer is missing, the
                // field is left as an empty list when the exception is thrown.
                this.items = new List<RadStepProgressBarItem>();
                if (viewer == null)
                {
                    throw new InvalidOperationException("Unable to find the ScrollViewer holding the items.");
                }
                // Steps that are not visible are skipped. Of five steps with two not visible,
                // three are returned, in search order.
                foreach (RadStepProgressBarItem item in from i in viewer.Find.AllByType<RadStepProgressBarItem>()
                    where i.IsVisible
                    select i)
                {
                    this.items.Add(item.CastAs<RadStepProgressBarItem>());
                }
                return this.items;
            }
        }
    }
}
