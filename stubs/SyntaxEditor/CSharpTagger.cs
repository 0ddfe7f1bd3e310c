// Stands in for the C# classification tagger of the WPF control suite's syntax editor: it is bound
// to one editor and registered for classification tags.
using Telerik.Windows.SyntaxEditor.Core.Tagging;

namespace Telerik.Windows.Controls.SyntaxEditor.Tagging.Taggers
{
    public class CSharpTagger : ITagger<ClassificationTag>
    {
        private readonly RadSyntaxEditor editor;

        public CSharpTagger(RadSyntaxEditor editor)
        {
            this.editor = editor;
        }
    }
}
