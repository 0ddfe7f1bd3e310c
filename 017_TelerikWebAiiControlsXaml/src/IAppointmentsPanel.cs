/*
 * Contract for a panel holding appointment items and group headers, with lookups of either by
 * text.
 */
using System.Collections.Generic;
using System.Windows.Automation;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IAppointmentsPanel : IControl, ITargetElement
    {
        IList<IGroupHeader> GroupHeaders { get; }

        IList<IAppointmentItem> AppointmentItems { get; }

        /// <summary>
        /// Returns one item, where GetAllAppointmentsBySubject returns a list; both take
        /// isExactMatch to choose the matching mode, as do the group header lookups below.
        /// </summary>
        IAppointmentItem GetAppointmentBySubject(string subject, bool isExactMatch);

        IList<IAppointmentItem> GetAllAppointmentsBySubject(string text, bool isExactMatch);

        IGroupHeader GetGroupHeaderByText(string text, bool isExactMatch);

        IList<IGroupHeader> GetAllGroupHeadersByText(string text, bool isExactMatch);
    }
}
