namespace Telerik.Windows.Documents.Model.Themes
{
    /// <summary>
    /// The theme of a document, by name (the colours and fonts that theme slots refer to come with the styles).
    /// </summary>
    public class Theme
    {
        public Theme()
        {
        }

        public Theme(string name)
        {
            this.Name = name;
        }

        public string Name { get; set; }
    }
}
