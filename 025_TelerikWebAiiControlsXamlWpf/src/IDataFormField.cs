/*
 * Declares the automation contract for a data form field: its content presenter and label parts,
 * plus the field's value and name as strings.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IDataFormField : IContentControl
    {
        ContentPresenter ContentPart { get; }

        ContentControl LabelPart { get; }

        string DataFieldValue { get; }

        string DataFieldName { get; }
    }
}
