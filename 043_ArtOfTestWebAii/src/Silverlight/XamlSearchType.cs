/*
 * Kinds of XAML search criteria: automation id, text, path, tag, tag base, name, tag index, uid
 * and virtualized index, plus unknown.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public enum XamlSearchType
    {
        AutomationId,
        TextContent,
        XamlPath,
        XamlTag,
        XamlTagBase,
        Name,
        TagIndex,
        UnKnown, 
        Uid,
        VirtualizedIndex
    }
}
