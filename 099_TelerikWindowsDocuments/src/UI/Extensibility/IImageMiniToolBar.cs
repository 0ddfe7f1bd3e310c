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
    /// A part the rich-text box opens through composition: it shows the image tools beside a selected image.
    /// </summary>
    public interface IImageMiniToolBar
    {
        void Show(Point location, ImageInline selectedImage, Action<ImageInline> replaceCurrentImageCallback, RadRichTextBox owner);

        void Hide();
    }
}
