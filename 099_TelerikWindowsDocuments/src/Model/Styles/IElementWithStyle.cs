namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Something that refers to a style by name and hears of the style's changes: the properties
    /// of a document element.
    /// </summary>
    public interface IElementWithStyle
    {
        string StyleName { get; set; }

        StyleDefinition Style { get; set; }

        void StyleNameChanged();

        void OnStyleRemovedFromDocument();

        void StylePropertyChanging(object sender, StylePropertyChangeEventArgs args);

        void StylePropertyChanged(object sender, StylePropertyChangeEventArgs args);
    }
}
