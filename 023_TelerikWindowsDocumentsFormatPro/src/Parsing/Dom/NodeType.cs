namespace Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom
{
    /// <summary>
    /// The kinds of DOM nodes, numbered as in the W3C DOM.
    /// </summary>
    public enum NodeType
    {
        ELEMENT_NODE = 1,
        ATTRIBUTE_NODE = 2,
        TEXT_NODE = 3,
        CDATA_SECTION_NODE = 4,
        PROCESSING_INSTRUCTION_NODE = 7,
        COMMENT_NODE = 8,
        DOCUMENT_NODE = 9,
        DOCUMENT_TYPE_NODE = 10
    }
}
