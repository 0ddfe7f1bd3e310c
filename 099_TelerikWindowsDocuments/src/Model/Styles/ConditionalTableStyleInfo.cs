
/*
 * Pairs one conditional table style type with the style definition for it; its Type and Style
 * properties carry XAML serialization attributes.
 */
namespace Telerik.Windows.Documents.Model.Styles
{
    public class ConditionalTableStyleInfo
    {
        [XamlSerializable]
        public ConditionalTableStyleTypes Type { get; set; }

        [XamlCompositePropertySerializable]
        public StyleDefinition Style { get; set; }

        public ConditionalTableStyleInfo()
        {
        }

        public ConditionalTableStyleInfo( ConditionalTableStyleTypes type, StyleDefinition style )
        {
            this.Type = type;
            this.Style = style;
        }
    }
}
