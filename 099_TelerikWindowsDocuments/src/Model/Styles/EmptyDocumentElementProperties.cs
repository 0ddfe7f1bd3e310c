namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The properties of an element that has none of its own: no style properties and no style.
    /// </summary>
    internal class EmptyDocumentElementProperties : DocumentElementPropertiesBase
    {
        public static readonly EmptyDocumentElementProperties Instance = new EmptyDocumentElementProperties();

        private EmptyDocumentElementProperties()
        {
        }

        protected override void InitProperties()
        {
        }

        protected override DocumentElementPropertiesBase CreateInstance()
        {
            return Instance;
        }
    }
}
