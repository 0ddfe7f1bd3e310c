/*
 * Contract for an appointment element: delete or select it and read its selected state and
 * subject; IAppointmentItem repeats these members and adds more.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IAppointmentElement : IControl, ITargetElement
    {
        void Delete();

        void Select();

        bool IsSelected { get; }

        string Subject { get; }
    }
}
