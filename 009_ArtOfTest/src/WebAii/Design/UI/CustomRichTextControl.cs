/*
 * Extends the rich text box with a bindable RichText string kept in step with the document as
 * HTML. Setting RichText imports the HTML into a new document, and each document content change
 * exports the document back to HTML and writes it to RichText. The shouldUpdateDocument flag
 * breaks the loop between these two directions. Writes from the document side are dropped when
 * RichText is bound OneWay or OneTime.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.RichTextBoxCommands;

namespace ArtOfTest.WebAii.Design.UI
{
    [CLSCompliant(false)]
    public class CustomRichTextControl : RadRichTextBox
    {
        #region Attributes

        /// <summary>
        /// Declaring DependensyProperty for Binding RichText
        /// </summary>
        public static readonly DependencyProperty RichTextProperty = DependencyProperty.Register(
            "RichText", typeof(string), typeof(CustomRichTextControl),
                new PropertyMetadata("", RichTextPropertyChangedCallback));

        private static void RichTextPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CustomRichTextControl richTextControl = sender as CustomRichTextControl;

            // Skip the update while the document itself is changing the RichText property.
            if (richTextControl != null && !richTextControl.shouldUpdateDocument)
                return;

            if (e.NewValue != null)
                richTextControl.Dispatcher.BeginInvoke(new Action(() => richTextControl.Document = richTextControl.formatProvider.Import(e.NewValue as string)));
        }

        private HtmlFormatProvider formatProvider;

        /// <summary>
        /// False only while the document is writing its own export into RichText.
        /// </summary>
        private bool shouldUpdateDocument = true;

        #endregion

        #region CTOR
        public CustomRichTextControl()
        {
            formatProvider = new HtmlFormatProvider();
            DocumentContentChanged += this.richTextBox_DocumentContentChanged;
        }
        #endregion

        #region Properties

        public string RichText
        {
            get { return (string)GetValue(RichTextProperty); }
            set { SetValue(RichTextProperty, value); }
        }

        #endregion

        #region Functions

        private void SetValueRespectingOneWayBindings(string value)
        {
            BindingExpression exp = this.ReadLocalValue(RichTextProperty) as BindingExpression;

            // Setting a local value would replace a OneWay or OneTime binding, so the exported
            // HTML is discarded in those modes instead.
            if (exp != null && exp.ParentBinding != null)
            {
                if (exp.ParentBinding.Mode == BindingMode.OneWay
                    || exp.ParentBinding.Mode == BindingMode.OneTime)
                {
                    return;
                }
            }
            this.SetValue(RichTextProperty, value);
        }

        #endregion

        #region Events

        private void richTextBox_DocumentContentChanged(object sender, EventArgs e)
        {
            // SetValue runs the change callback synchronously, so clearing the flag first keeps
            // the export from being imported again as a new document.
            this.shouldUpdateDocument = false;
            this.SetValueRespectingOneWayBindings(this.formatProvider.Export(Document));
            this.shouldUpdateDocument = true;
        }

        #endregion
    }
}
