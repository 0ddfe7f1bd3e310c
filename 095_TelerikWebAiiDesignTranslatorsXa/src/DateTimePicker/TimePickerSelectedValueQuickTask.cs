/*
 * Adds no members, so it behaves exactly like DateTimePickerSelectedValueQuickTask under its own
 * type name.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class TimePickerSelectedValueQuickTask : DateTimePickerSelectedValueQuickTask
    {
    }
}
