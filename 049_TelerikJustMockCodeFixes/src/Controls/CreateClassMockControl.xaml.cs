/*
 * A WPF user control that shows a code snippet in a syntax editor with C# classification, so the
 * text is highlighted, and lets the user copy it. Callers fill it through InsertCodeText after
 * construction.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls.SyntaxEditor.Tagging.Taggers;

using Telerik.Windows.SyntaxEditor.Core.Tagging;

namespace Telerik.JustMock.CodeFixes.Controls
{
  /// <summary>
  /// Interaction logic for CreateClassMockControl.xaml
  /// </summary>
  public partial class CreateClassMockControl : UserControl
  {
    public CreateClassMockControl()
    {
      this.InitializeComponent();

      // The tagger must be created after InitializeComponent, because that call is what assigns
      // the PART_SnippetEditor field from the XAML.
      var tagger = new Telerik.Windows.Controls.SyntaxEditor.Tagging.Taggers.CSharpTagger(PART_SnippetEditor);
      PART_SnippetEditor.TaggersRegistry.RegisterTagger<ClassificationTag>(tagger);
    }

    public void InsertCodeText(string codeText)
    {
      PART_SnippetEditor.Insert(codeText);
    }

    private void CopyButton_Click(object sender, RoutedEventArgs e)
    {
      PART_SnippetEditor.Copy();
    }
  }
}
