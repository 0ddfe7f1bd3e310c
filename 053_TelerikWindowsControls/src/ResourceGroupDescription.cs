/*
 * Groups appointments by the resources of one resource type. CreateGroupNames must run first: it
 * records the view's visible range and fills GroupNames with that type's resources, narrowed by
 * the view's group filter, plus a null group when ShowNullGroup is set. GroupNameFromItem then
 * expands an appointment into its occurrences in that range. It returns every matching resource
 * listed in GroupNames, or the null group for occurrences that have no resource of the type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines the properties for grouping items according to a specified resource
    /// </summary>
    public class ResourceGroupDescription : GroupDescription
    {
        /// <summary>
        /// Matched against IResource.ResourceType when grouping items and against
        /// IResourceType.Name when building the group names.
        /// </summary>
        string resourceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceGroupDescription"/> class.
        /// </summary>
        public ResourceGroupDescription()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the empty groups.
        /// </summary>
        public bool ShowNullGroup { get; set; }

        /// <summary>
        /// Gets or sets the resource type.
        /// </summary>
        public string ResourceType
        {
            get
            {
                return this.resourceType;
            }
            set
            {
                if (this.resourceType != value)
                {
                    this.resourceType = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("ResourceType"));
                }
            }
        }

        /// <summary>
        /// Set only by CreateGroupNames and kept until its next call with a non-null view; before
        /// the first such call both stay at default DateTime, which sets the window searched for
        /// occurrences.
        /// </summary>
        private DateTime Start { get; set; }

        private DateTime End { get; set; }

        /// <summary>
        /// Return the groups names from an item 
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="level">The level.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            // Every grouped item is expected to be an IAppointment, since the result is used
            // directly below.
            var appoinment = item as IAppointment;
            var resourceNames = new List<IResource>();

            DateTime start = this.Start;
            DateTime end = this.End;

            // Each occurrence's own Appointment is read, so occurrences in the window can
            // contribute different resources and one item can land in several groups.
            IList<Occurrence> occurrences = appoinment.GetOccurrences(start, end);

            for (int i = 0; i < occurrences.Count; i++)
            {
                Occurrence occurence = occurrences[i];

                IList appointmentResources = occurence.Appointment.Resources;


                if (appointmentResources != null)
                {
                    // Keeps resources of this type that are also group names, which drops
                    // resources removed by the view's filter, and skips ones already collected so
                    // the result has no duplicates.
                    resourceNames.AddRange(appointmentResources.OfType<IResource>().Where(res => res.ResourceType == this.ResourceType
                                                                                && this.GroupNames.Contains(res) && !resourceNames.Contains(res)));
                }

                // The null group is added at most once, and only for an occurrence with no
                // resource of this type at all; an occurrence whose resources of this type are all
                // missing from GroupNames gets neither a resource group nor the null group.
                if (this.ShowNullGroup && !resourceNames.Contains(null))
                {
                    if ((appointmentResources != null)
                        && appointmentResources.OfType<IResource>().Any(res => res.ResourceType == this.ResourceType))
                    {
                        continue;
                    }

                    resourceNames.Add(null);
                }
            }
            return resourceNames;
        }

        /// <summary>
        /// Creates the group names.
        /// </summary>
        /// <param name="scheduleView">The schedule view.</param>
        public void CreateGroupNames(ScheduleViewBase scheduleView)
        {
            // Cleared before the null check, so a null view leaves no groups but keeps the
            // previous Start and End.
            this.GroupNames.Clear();

            if (scheduleView == null)
            {
                return;
            }

            this.Start = scheduleView.VisibleRange.Start;
            this.End = scheduleView.VisibleRange.End;

            if (scheduleView.ResourceTypesSource != null)
            {
                Func<object, bool> groupFilter = scheduleView.GetGroupFilter();
                // The type is found by name; if none matches, no resource groups are added, though
                // the null group still can be.
                var resourceType = scheduleView.ResourceTypesSource.OfType<IResourceType>().FirstOrDefault(r => r.Name == this.ResourceType);
                if (resourceType != null)
                {
                    if (groupFilter != null)
                    {
                        this.GroupNames.AddRange(resourceType.Resources.OfType<IResource>().Where(groupFilter));

                    }
                    else
                    {
                        this.GroupNames.AddRange(resourceType.Resources.OfType<IResource>());
                    }
                }
                if (this.ShowNullGroup)
                {
                    // The null group is only added when ResourceTypesSource is set, and it
                    // collects appointments without a resource of this type.
                    this.GroupNames.Add(null);
                }
            }
        }
    }
}
