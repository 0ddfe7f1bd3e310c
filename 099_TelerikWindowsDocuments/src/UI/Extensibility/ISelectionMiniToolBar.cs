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
    /// A part the rich-text box opens through composition: it shows the formatting tools beside a selection.
    /// </summary>
    public interface ISelectionMiniToolBar
    {
        double Width { get; }

        double Height { get; }

        void Show(Point location, RadRichTextBox owner);

        void Hide();

        void SetOpacity(double opacity);
    }
}
