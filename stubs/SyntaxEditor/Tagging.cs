// Stands in for the tag types of the WPF control suite's syntax editor core.
namespace Telerik.Windows.SyntaxEditor.Core.Tagging
{
    public interface ITag
    {
    }

    public interface ITagger<T> where T : ITag
    {
    }

    /// <summary>
    /// Tag that marks a span as one kind of token (keyword, comment, string...).
    /// </summary>
    public class ClassificationTag : ITag
    {
    }
}
