/*
 * Contract for one appointment item: the same Delete, Select, IsSelected and Subject members as
 * IAppointmentElement, plus an all-day flag, its delete button, its start and end resize grips,
 * and its background border.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IAppointmentItem : IControl, ITargetElement
    {
        void Delete();

        void Select();

        bool IsSelected { get; }

        bool IsAllDay { get; }

        string Subject { get; }

        IRadButton DeleteButton { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement StartResizeGrip { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement EndResizeGrip { get; }

        ArtOfTest.WebAii.Silverlight.FrameworkElement BackgroundBorder { get; }
    }
}
