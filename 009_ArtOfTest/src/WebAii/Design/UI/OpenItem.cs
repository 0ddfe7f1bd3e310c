namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// An item the IDE opens again (declared nowhere, written from the project and element explorers): its kind and
    /// its path (a file's path in the project, an element's "page->element" path).
    /// </summary>
    public class OpenItem
    {
        public OpenItemType OpenItemType { get; set; }

        public string Path { get; set; }
    }
}
