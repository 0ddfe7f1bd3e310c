/*
 * Chooses a resource group header style by orientation: horizontal uses
 * HorizontalResourceHeaderStyle, any other orientation uses VerticalResourceHeaderStyle, and when
 * the matching style is null the base selector decides.
 */
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    [StyleTypedPropertyAttribute(Property = "HorizontalResourceHeaderStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "VerticalResourceHeaderStyle", StyleTargetType = typeof(GroupHeader))]
    public class OrientedResourceGroupHeaderStyleSelector : ResourceGroupHeaderStyleSelector
    {
        public Style HorizontalResourceHeaderStyle
        {
            get; set;
        }

        public Style VerticalResourceHeaderStyle
        {
            get; set;
        }

        public override Style SelectResourceGroupHeaderStyle(IResource resource, GroupHeader groupHeader, System.Windows.Controls.Orientation orientation)
        {
            // A horizontal orientation whose style is unset goes straight to the base call and
            // never tries VerticalResourceHeaderStyle.
            if (orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                if (this.HorizontalResourceHeaderStyle != null)
                {
                    return this.HorizontalResourceHeaderStyle;
                }
            }
            else if (this.VerticalResourceHeaderStyle != null)
            {
                return this.VerticalResourceHeaderStyle;
            }

            // The base implementation shown returns null, which lets
            // OrientedGroupHeaderStyleSelector go on to its own month, today and orientation
            // rules.
            return base.SelectResourceGroupHeaderStyle(resource, groupHeader, orientation);
        }
    }
}
