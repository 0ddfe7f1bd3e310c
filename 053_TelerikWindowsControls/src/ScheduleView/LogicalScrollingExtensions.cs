using System.Linq;
using System;

namespace Telerik.Windows.Controls.ScheduleView {
    /// <summary>
    /// Additional methods for objects, provided by the logical scrolling.
    /// </summary>
    public static class LogicalScrollingExtensions {
        /// <summary>
        /// Normalize the specified group identifier for the specified grouping configuration.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="groupingConfiguration">The grouping configuration.</param>
        public static IGroupIdentifier Normalize(this IGroupIdentifier group, IGroupingConfigurationSettings groupingConfiguration) {
            if (group == null) {
                return null;
            }

            // The group is rebuilt with every resource of each grouped resource type, keeping only
            // its date and time zone; groupingConfiguration must not be null once group is
            // non-null.
            var resourceTypes = groupingConfiguration.GroupByResourceTypes;
            return GroupIdentifier.CreateIdentifier(group.GroupDate, resourceTypes.SelectMany(x => x.Resources.OfType<IResource>()), group.TimeZone);
        }
    }
}
