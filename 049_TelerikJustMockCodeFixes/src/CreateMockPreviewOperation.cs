/*
 * A code action operation that carries the generated statement text. When the IDE asks for a
 * preview, it returns a new CreateClassMockControl showing that text; it holds no document change.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis.CodeActions;
using Telerik.JustMock.CodeFixes.Controls;

namespace Telerik.JustMock.CodeFixes
{
  internal class CreateMockPreviewOperation : PreviewOperation
  {
    private readonly string codeText;

    public CreateMockPreviewOperation(string codeText)
    {
      this.codeText = codeText;
    }

    public override Task<object> GetPreviewAsync(CancellationToken cancellationToken)
    {
      var previewContent = new CreateClassMockControl();
      previewContent.InsertCodeText(codeText);

      return Task.FromResult<object>(previewContent);
    }
  }
}
