namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Model.Fields;
    using Telerik.Windows.Documents.Proofing;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// A dialog the rich-text box opens through composition: it inserts a formatted code block.
    /// </summary>
    public interface ICodeFormattingDialog
    {
        void ShowDialog(CodeFormattingDialogContext context);
    }
}
