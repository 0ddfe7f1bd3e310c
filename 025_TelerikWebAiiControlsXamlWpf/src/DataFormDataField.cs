using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a DataFormDataField control.
    /// </summary>
    public class DataFormDataField : ContentControl, IDataFormField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormDataField"/> class.
        /// </summary>
        public DataFormDataField()
        {
        }

        /// <summary>
        /// Gets a <see cref="ContentPresenter"/> of the DataFormDataField.
        /// </summary>
        public ContentPresenter ContentPart
        {
            get
            {
                return Find.ByName<ContentPresenter>("PART_ContentPresenter");
            }
        }

        /// <summary>
        /// Gets the label part of the DataFormDataField.
        /// </summary>
        public ContentControl LabelPart
        {
            get
            {
                return Find.ByName<ContentControl>("PART_Label");
            }
        }

        /// <summary>
        /// Gets the value of the data field.
        /// </summary>
        public string DataFieldValue
        {
            get
            {
                // Refreshes the presenter before searching so the value matches what it currently
                // shows.
                ContentPart.Refresh();
                // The value is the text of the first TextBlock inside the content presenter.
                return ContentPart.Find.AllByType<TextBlock>().FirstOrDefault().Text;
            }
        }

        /// <summary>
        /// Gets the name of the data field.
        /// </summary>
        public string DataFieldName
        {
            get
            {
                // The name is the text of the first TextBlock inside the label part.
                return LabelPart.Find.AllByType<TextBlock>().FirstOrDefault().Text;
            }
        }

        /// <summary>
        /// Gets the <see cref="TextBox"/> editor of the data field.
        /// </summary>
        public TextBox Editor
        {
            get
            {
                // Refreshes the presenter so the search sees the editor currently in its template.
                ContentPart.Refresh();
                TextBox editor = ContentPart.Find.AllByType<TextBox>().FirstOrDefault();
                // The editor is made clickable before it is returned, so callers can act on it
                // straight away.
                editor.EnsureClickable();
                return editor;
            }
        }
    }
}
